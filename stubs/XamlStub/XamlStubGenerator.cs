// Stand-in for the WinUI XAML compiler (XamlCompiler.exe), used on non-Windows builds only, where that compiler
// cannot run. For each .xaml with x:Class it emits what the code-behind needs to compile: the partial class with
// the root element's base type, InitializeComponent() (loading the page's ms-appx:/// XAML through
// Application.LoadComponent) and a field for each x:Name. Nothing more: no bindings, no event hookup, no type info.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Microsoft.CodeAnalysis.Text;

namespace XamlStub
{
    [Generator(LanguageNames.CSharp)]
    public sealed class XamlStubGenerator : IIncrementalGenerator
    {
        private const string PresentationXmlns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string XamlXmlns = "http://schemas.microsoft.com/winfx/2006/xaml";

        // Where the default XAML namespace's types live.
        private static readonly string[] PresentationNamespaces =
        {
            "Microsoft.UI.Xaml.Controls",
            "Microsoft.UI.Xaml.Controls.Primitives",
            "Microsoft.UI.Xaml",
            "Microsoft.UI.Xaml.Shapes",
            "Microsoft.UI.Xaml.Media",
            "Microsoft.UI.Xaml.Media.Animation",
            "Microsoft.UI.Xaml.Media.Imaging",
            "Microsoft.UI.Xaml.Documents",
            "Microsoft.UI.Xaml.Input",
            "Microsoft.UI.Xaml.Automation",
            "Microsoft.UI.Xaml.Navigation",
            "Microsoft.UI.Xaml.Data",
        };

        // Names inside these elements belong to the template, not to the page: they get no field.
        private static readonly HashSet<string> TemplateElements = new HashSet<string>
        {
            "DataTemplate", "ControlTemplate", "ItemsPanelTemplate",
        };

        private static readonly DiagnosticDescriptor UnreadableXaml = new DiagnosticDescriptor(
            "XSTUB001", "XAML file not readable", "XAML file '{0}' could not be read: {1}", "XamlStub",
            DiagnosticSeverity.Warning, true);

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            IncrementalValueProvider<ImmutableArray<AdditionalText>> xamlFiles = context.AdditionalTextsProvider
                .Where(file => file.Path.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                .Collect();

            context.RegisterSourceOutput(
                context.CompilationProvider.Combine(xamlFiles).Combine(context.AnalyzerConfigOptionsProvider),
                (production, input) => Generate(production, input.Left.Left, input.Left.Right, input.Right));
        }

        private static void Generate(SourceProductionContext context, Compilation compilation,
            ImmutableArray<AdditionalText> files, AnalyzerConfigOptionsProvider options)
        {
            options.GlobalOptions.TryGetValue("build_property.MSBuildProjectDirectory", out string projectDirectory);
            options.GlobalOptions.TryGetValue("build_property.AssemblyName", out string assemblyName);
            options.GlobalOptions.TryGetValue("build_property.OutputType", out string outputType);
            bool isLibrary = string.Equals(outputType, "Library", StringComparison.OrdinalIgnoreCase);

            HashSet<string> hintNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (AdditionalText file in files)
            {
                XDocument document;
                try
                {
                    document = XDocument.Parse(file.GetText(context.CancellationToken)?.ToString() ?? string.Empty);
                }
                catch (Exception exception)
                {
                    context.ReportDiagnostic(Diagnostic.Create(UnreadableXaml, Location.None, file.Path, exception.Message));
                    continue;
                }

                XElement root = document.Root;
                string xClass = (string)root?.Attribute(XName.Get("Class", XamlXmlns));
                if (string.IsNullOrEmpty(xClass))
                {
                    continue;
                }

                string relativePath = RelativePath(projectDirectory, file.Path);
                string uri = isLibrary
                    ? "ms-appx:///" + assemblyName + "/" + relativePath
                    : "ms-appx:///" + relativePath;

                string source = EmitClass(compilation, root, xClass, uri, isLibrary);
                string hintName = xClass.Replace('.', '_') + ".XamlStub.g.cs";
                if (hintNames.Add(hintName))
                {
                    context.AddSource(hintName, SourceText.From(source, Encoding.UTF8));
                }
            }
        }

        private static string RelativePath(string projectDirectory, string path)
        {
            string full = Path.GetFullPath(path);
            if (!string.IsNullOrEmpty(projectDirectory))
            {
                string directory = Path.GetFullPath(projectDirectory).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
                if (full.StartsWith(directory, StringComparison.OrdinalIgnoreCase))
                {
                    full = full.Substring(directory.Length);
                }
            }
            return full.Replace('\\', '/');
        }

        private static string EmitClass(Compilation compilation, XElement root, string xClass, string uri, bool isLibrary)
        {
            int lastDot = xClass.LastIndexOf('.');
            string ns = lastDot > 0 ? xClass.Substring(0, lastDot) : null;
            string className = lastDot > 0 ? xClass.Substring(lastDot + 1) : xClass;

            INamedTypeSymbol baseType = ResolveElementType(compilation, root);
            bool isApplication = InheritsFrom(baseType, "Microsoft.UI.Xaml.Application");
            bool isWindow = InheritsFrom(baseType, "Microsoft.UI.Xaml.Window");

            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            List<string> modifiers = new List<string>();
            HashSet<string> seen = new HashSet<string>();
            string rootName = (string)root.Attribute(XName.Get("Name", XamlXmlns)) ?? (string)root.Attribute("Name");
            if (!string.IsNullOrEmpty(rootName) && baseType != null && seen.Add(rootName))
            {
                fields.Add(new KeyValuePair<string, string>(rootName, "global::" + baseType.ToDisplayString()));
                modifiers.Add("private");
            }
            CollectNames(compilation, root, fields, modifiers, seen);

            StringBuilder builder = new StringBuilder();
            builder.AppendLine("// <auto-generated>");
            builder.AppendLine("// Made by the XamlStub stand-in for the WinUI XAML compiler (non-Windows builds).");
            builder.AppendLine("// </auto-generated>");
            builder.AppendLine("#pragma warning disable");
            string indent = string.Empty;
            if (ns != null)
            {
                builder.AppendLine("namespace " + ns);
                builder.AppendLine("{");
                indent = "    ";
            }

            builder.Append(indent).Append("partial class ").Append(className);
            if (baseType != null)
            {
                builder.Append(" : global::").Append(baseType.ToDisplayString());
            }
            builder.AppendLine();
            builder.Append(indent).AppendLine("{");

            for (int i = 0; i < fields.Count; i++)
            {
                builder.Append(indent).Append("    ").Append(modifiers[i]).Append(' ')
                    .Append(fields[i].Value).Append(' ').Append(fields[i].Key).AppendLine(";");
            }

            builder.Append(indent).AppendLine("    private bool _contentLoaded;");
            builder.AppendLine();
            builder.Append(indent).AppendLine("    public void InitializeComponent()");
            builder.Append(indent).AppendLine("    {");
            builder.Append(indent).AppendLine("        if (_contentLoaded)");
            builder.Append(indent).AppendLine("            return;");
            builder.Append(indent).AppendLine("        _contentLoaded = true;");
            builder.Append(indent).Append("        global::System.Uri resourceLocator = new global::System.Uri(\"").Append(uri).AppendLine("\");");
            builder.Append(indent).Append("        global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, ")
                .Append(isLibrary
                    ? "global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested"
                    : "global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application")
                .AppendLine(");");

            if (!isApplication && fields.Count > 0)
            {
                builder.Append(indent).Append("        global::Microsoft.UI.Xaml.FrameworkElement nameScope = ")
                    .AppendLine(isWindow
                        ? "this.Content as global::Microsoft.UI.Xaml.FrameworkElement;"
                        : "(object)this as global::Microsoft.UI.Xaml.FrameworkElement;");
                foreach (KeyValuePair<string, string> field in fields)
                {
                    builder.Append(indent).Append("        ").Append(field.Key).Append(" = nameScope?.FindName(\"")
                        .Append(field.Key).Append("\") as ").Append(field.Value).AppendLine(";");
                }
            }

            builder.Append(indent).AppendLine("    }");
            builder.Append(indent).AppendLine("}");
            if (ns != null)
            {
                builder.AppendLine("}");
            }
            return builder.ToString();
        }

        private static void CollectNames(Compilation compilation, XElement element, List<KeyValuePair<string, string>> fields,
            List<string> modifiers, HashSet<string> seen)
        {
            foreach (XElement child in element.Elements())
            {
                string localName = child.Name.LocalName;
                if (TemplateElements.Contains(localName) && child.Name.NamespaceName == PresentationXmlns)
                {
                    continue;
                }

                if (!localName.Contains("."))
                {
                    string name = (string)child.Attribute(XName.Get("Name", XamlXmlns)) ?? (string)child.Attribute("Name");
                    if (!string.IsNullOrEmpty(name) && seen.Add(name))
                    {
                        INamedTypeSymbol type = ResolveElementType(compilation, child);
                        string modifier = (string)child.Attribute(XName.Get("FieldModifier", XamlXmlns));
                        fields.Add(new KeyValuePair<string, string>(name,
                            type != null ? "global::" + type.ToDisplayString() : "global::Microsoft.UI.Xaml.DependencyObject"));
                        modifiers.Add(string.IsNullOrEmpty(modifier) ? "private" : modifier.ToLowerInvariant());
                    }
                }

                CollectNames(compilation, child, fields, modifiers, seen);
            }
        }

        private static INamedTypeSymbol ResolveElementType(Compilation compilation, XElement element)
        {
            if (element == null)
            {
                return null;
            }

            string xmlns = element.Name.NamespaceName;
            string name = element.Name.LocalName;
            if (xmlns == PresentationXmlns)
            {
                foreach (string candidate in PresentationNamespaces)
                {
                    INamedTypeSymbol type = compilation.GetTypeByMetadataName(candidate + "." + name);
                    if (type != null)
                    {
                        return type;
                    }
                }
                return null;
            }

            if (xmlns == XamlXmlns)
            {
                return compilation.GetTypeByMetadataName("System." + name);
            }

            string clrNamespace = null;
            if (xmlns.StartsWith("using:", StringComparison.Ordinal))
            {
                clrNamespace = xmlns.Substring("using:".Length);
            }
            else if (xmlns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                clrNamespace = xmlns.Substring("clr-namespace:".Length).Split(';')[0];
            }
            return clrNamespace == null ? null : compilation.GetTypeByMetadataName(clrNamespace + "." + name);
        }

        private static bool InheritsFrom(INamedTypeSymbol type, string fullName)
        {
            for (INamedTypeSymbol current = type; current != null; current = current.BaseType)
            {
                if (current.ToDisplayString() == fullName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
