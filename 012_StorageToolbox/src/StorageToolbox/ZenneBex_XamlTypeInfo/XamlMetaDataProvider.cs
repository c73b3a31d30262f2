namespace StorageToolbox.ZenneBex_XamlTypeInfo
{
    /// <summary>
    /// XamlMetaDataProvider allows Xaml to discover additional metadata that is
    /// otherwise not easily discoverable in Project Reunion 0.8 to support Xaml Hot
    /// Reload and a few other Xaml framework features.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler", " 3.0.0.2402")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sealed class XamlMetaDataProvider :
        global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider
    {
        private XamlTypeInfoProvider _provider;

        private XamlTypeInfoProvider Provider
        {
            get
            {
                // The type info provider is built on the first lookup and reused afterwards.
                if (_provider == null)
                {
                    _provider = new XamlTypeInfoProvider();
                }
                return _provider;
            }
        }

        /// <summary>
        /// Marks the Type overload as the default for WinRT callers that cannot pick between
        /// overloads.
        /// </summary>
        [global::Windows.Foundation.Metadata.DefaultOverloadAttribute]
        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlType(global::System.Type type)
        {
            return Provider.GetXamlTypeByType(type);
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlType(string fullName)
        {
            return Provider.GetXamlTypeByName(fullName);
        }

        public global::Microsoft.UI.Xaml.Markup.XmlnsDefinition[] GetXmlnsDefinitions()
        {
            // No xmlns definitions are supplied, so callers get an empty array, never null.
            return new global::Microsoft.UI.Xaml.Markup.XmlnsDefinition[0];
        }
    }
}
