/*
 * Wraps the Win32 save dialog, the shell's file-open dialog (used for files or folders) and an
 * Explorer launch. Saving hands GetSaveFileName a pinned character buffer, and the dialog writes
 * the chosen path into it. Opening creates the COM dialog, adds option flags to its defaults and
 * reads back a file-system path for each selected item. Both dialogs are owned by
 * MainWindow.CurrentHandle and run synchronously on the calling thread, so the Task-returning
 * methods hand back tasks that are already complete.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views
{
    /// <summary>
    /// The system file dialogs the views open, owned by the main window (MainWindow.CurrentHandle).
    /// </summary>
    public static class FileDialogAdapter
    {
        /// <summary>
        /// Buffer length in characters, with the terminating null included; nMaxFile passes the
        /// same number to the dialog.
        /// </summary>
        private const int MaxPath = 260;

        /// <summary>
        /// Asks where to save a file, offering fileName and the file types the configuration value of
        /// filterKey lists ("*.csv;*.html"). Returns the chosen path, or string.Empty when cancelled.
        /// </summary>
        public static string OpenSaveDialog(string fileName, AppConfigKeys filterKey)
        {
            // A missing configuration value gives no patterns. Entries are trimmed and empty ones
            // dropped, so "*.csv; *.html;" becomes "*.csv" and "*.html", and the filter built next
            // is "*.csv\0*.csv\0*.html\0*.html\0\0".
            string[] patterns = (InstanceProvider<IAppConfigProvider>.Instance.GetAppConfigValue(filterKey) ?? string.Empty)
                .Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

            // Each pattern is its own choice, so the extension of the chosen one is added to a name
            // typed without one.
            string filter = string.Concat(patterns.Select(pattern => pattern + "\0" + pattern + "\0")) + "\0";
            char[] file = new char[MaxPath];
            // At most MaxPath - 1 characters are copied into the all-null array, so the last slot
            // stays null; a longer fileName is cut short.
            fileName.CopyTo(0, file, 0, Math.Min(fileName.Length, MaxPath - 1));

            // Pinned so the address passed in lpstrFile stays valid while the dialog writes into
            // the array; the finally frees it on every exit.
            GCHandle fileHandle = GCHandle.Alloc(file, GCHandleType.Pinned);
            try
            {
                // Fields left unset stay zero or null. nFilterIndex counts from 1, so it selects
                // the first pair. lpstrDefExt strips the leading '*' and '.' from the first
                // pattern ("*.csv" gives "csv") and is null when there are no patterns.
                // OfnNoChangeDir keeps the process's current directory unchanged.
                OpenFileName openFileName = new()
                {
                    lStructSize = Marshal.SizeOf<OpenFileName>(),
                    hwndOwner = MainWindow.CurrentHandle,
                    lpstrFilter = filter,
                    nFilterIndex = 1,
                    lpstrFile = fileHandle.AddrOfPinnedObject(),
                    nMaxFile = MaxPath,
                    lpstrDefExt = patterns.Length > 0 ? patterns[0].TrimStart('*', '.') : null,
                    Flags = OfnOverwritePrompt | OfnPathMustExist | OfnNoChangeDir,
                };

                // A false return covers both cancellation and dialog failure; each gives
                // string.Empty.
                if (!GetSaveFileName(ref openFileName))
                {
                    return string.Empty;
                }

                // The dialog writes a null-terminated path, so the text before the first null is
                // the result.
                return new string(file, 0, Array.IndexOf(file, '\0'));
            }
            finally
            {
                fileHandle.Free();
            }
        }

        /// <summary>
        /// Lets the user pick one or more folders, starting in startFolder. None when cancelled.
        /// </summary>
        public static Task<IEnumerable<string>> SelectDirectoriesDialog(string startFolder)
        {
            // Folder mode with several picks allowed, limited to file-system items so each one has
            // a path for GetDisplayName.
            return Task.FromResult(ShowOpenDialog(startFolder, FosPickFolders | FosAllowMultiSelect | FosForceFileSystem));
        }

        /// <summary>
        /// Lets the user pick one or more files, starting in startFolder. None when cancelled.
        /// </summary>
        public static Task<IEnumerable<string>> SelectFilesDialog(string startFolder)
        {
            return Task.FromResult(ShowOpenDialog(startFolder, FosAllowMultiSelect | FosForceFileSystem | FosFileMustExist));
        }

        /// <summary>
        /// Opens Explorer on the file's folder with the file selected.
        /// </summary>
        public static void ShowDirectoryInExplorer(string filePath)
        {
            // The path is quoted so that a path containing spaces stays one /select argument.
            Process.Start("explorer.exe", $"/select,\"{filePath}\"");
        }

        /// <summary>
        /// The options are ORed into the dialog's current ones rather than replacing them. Returns
        /// the paths in the order the dialog gives them.
        /// </summary>
        private static IEnumerable<string> ShowOpenDialog(string startFolder, uint options)
        {
            // Creating the ComImport class makes the shell dialog from its class ID, and the cast
            // queries it for IFileOpenDialog.
            IFileOpenDialog dialog = (IFileOpenDialog)new FileOpenDialog();
            try
            {
                dialog.GetOptions(out uint current);
                dialog.SetOptions(current | options);

                // The start folder is used only when it is given and the shell parses it (S_OK is
                // 0); otherwise the dialog picks its own starting folder.
                if (!string.IsNullOrEmpty(startFolder)
                    && SHCreateItemFromParsingName(startFolder, IntPtr.Zero, typeof(IShellItem).GUID, out IShellItem folder) == 0)
                {
                    dialog.SetFolder(folder);
                }

                // Cancelling returns an error code, not S_OK.
                if (dialog.Show(MainWindow.CurrentHandle) != 0)
                {
                    return Array.Empty<string>();
                }

                dialog.GetResults(out IShellItemArray results);
                results.GetCount(out uint count);
                List<string> paths = new();
                // The loop is bounded by the count, so a selection of zero items gives an empty
                // list.
                for (uint i = 0; i < count; i++)
                {
                    results.GetItemAt(i, out IShellItem item);
                    // The shell allocates the name in COM task memory, so it is copied into a
                    // managed string and then freed.
                    item.GetDisplayName(SigdnFileSysPath, out IntPtr name);
                    paths.Add(Marshal.PtrToStringUni(name));
                    Marshal.FreeCoTaskMem(name);
                }

                return paths;
            }
            finally
            {
                // Releases the dialog's COM reference on every exit rather than leaving it for the
                // finalizer.
                Marshal.ReleaseComObject(dialog);
            }
        }

        #region Win32

        private const int OfnOverwritePrompt = 0x00000002;
        private const int OfnNoChangeDir = 0x00000008;
        private const int OfnPathMustExist = 0x00000800;

        private const uint FosPickFolders = 0x00000020;
        private const uint FosForceFileSystem = 0x00000040;
        private const uint FosAllowMultiSelect = 0x00000200;
        private const uint FosFileMustExist = 0x00001000;
        private const uint SigdnFileSysPath = 0x80058000;

        /// <summary>
        /// Sequential layout with Unicode strings, so the field order and types must match the
        /// native OPENFILENAMEW; lStructSize reports the marshalled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OpenFileName
        {
            public int lStructSize;
            public IntPtr hwndOwner;
            public IntPtr hInstance;
            public string lpstrFilter;
            public IntPtr lpstrCustomFilter;
            public int nMaxCustFilter;
            public int nFilterIndex;
            public IntPtr lpstrFile;
            public int nMaxFile;
            public IntPtr lpstrFileTitle;
            public int nMaxFileTitle;
            public string lpstrInitialDir;
            public string lpstrTitle;
            public int Flags;
            public short nFileOffset;
            public short nFileExtension;
            public string lpstrDefExt;
            public IntPtr lCustData;
            public IntPtr lpfnHook;
            public string lpTemplateName;
            public IntPtr pvReserved;
            public int dwReserved;
            public int FlagsEx;
        }

        [DllImport("comdlg32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetSaveFileNameW")]
        private static extern bool GetSaveFileName(ref OpenFileName openFileName);

        /// <summary>
        /// PreserveSig keeps the HRESULT as the return value; riid is passed as a pointer to the
        /// GUID.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, PreserveSig = true)]
        private static extern int SHCreateItemFromParsingName(string path, IntPtr bindContext,
            [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IShellItem item);

        [ComImport, Guid("DC1C5A9C-E88A-4DDE-A5A1-60F82A20AEF7")]
        private class FileOpenDialog
        {
        }

        /// <summary>
        /// Methods are declared in vtable order, inherited ones first, so every slot lines up even
        /// for methods never called. Only Show returns its HRESULT; the others throw on a failure
        /// code.
        /// </summary>
        [ComImport, Guid("d57c7288-d4ad-4768-be02-9d969532d960"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IFileOpenDialog
        {
            [PreserveSig] int Show(IntPtr parent);
            void SetFileTypes(uint count, IntPtr filterSpec);
            void SetFileTypeIndex(uint index);
            void GetFileTypeIndex(out uint index);
            void Advise(IntPtr events, out uint cookie);
            void Unadvise(uint cookie);
            void SetOptions(uint options);
            void GetOptions(out uint options);
            void SetDefaultFolder(IShellItem folder);
            void SetFolder(IShellItem folder);
            void GetFolder(out IShellItem folder);
            void GetCurrentSelection(out IShellItem item);
            void SetFileName([MarshalAs(UnmanagedType.LPWStr)] string name);
            void GetFileName(out IntPtr name);
            void SetTitle([MarshalAs(UnmanagedType.LPWStr)] string title);
            void SetOkButtonLabel([MarshalAs(UnmanagedType.LPWStr)] string text);
            void SetFileNameLabel([MarshalAs(UnmanagedType.LPWStr)] string label);
            void GetResult(out IShellItem item);
            void AddPlace(IShellItem item, int place);
            void SetDefaultExtension([MarshalAs(UnmanagedType.LPWStr)] string extension);
            void Close(int result);
            void SetClientGuid(ref Guid guid);
            void ClearClientData();
            void SetFilter(IntPtr filter);
            void GetResults(out IShellItemArray items);
            void GetSelectedItems(out IShellItemArray items);
        }

        /// <summary>
        /// Kept in vtable order; only GetDisplayName is called.
        /// </summary>
        [ComImport, Guid("43826D1E-E718-42EE-BC55-A1E261C37BFE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItem
        {
            void BindToHandler(IntPtr bindContext, ref Guid handler, ref Guid riid, out IntPtr result);
            void GetParent(out IShellItem parent);
            void GetDisplayName(uint sigdnName, out IntPtr name);
            void GetAttributes(uint mask, out uint attributes);
            void Compare(IShellItem item, uint hint, out int order);
        }

        /// <summary>
        /// Kept in vtable order; only GetCount and GetItemAt are called.
        /// </summary>
        [ComImport, Guid("B63EA76D-1F85-456F-A19C-48159EFA858B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemArray
        {
            void BindToHandler(IntPtr bindContext, ref Guid handler, ref Guid riid, out IntPtr result);
            void GetPropertyStore(int flags, ref Guid riid, out IntPtr store);
            void GetPropertyDescriptionList(IntPtr keyType, ref Guid riid, out IntPtr list);
            void GetAttributes(int attributeFlags, uint mask, out uint attributes);
            void GetCount(out uint count);
            void GetItemAt(uint index, out IShellItem item);
            void EnumItems(out IntPtr enumerator);
        }

        #endregion
    }
}
