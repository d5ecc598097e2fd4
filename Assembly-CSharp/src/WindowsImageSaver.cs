/*
 * Saves an image on Windows by showing the Win32 save-file dialog from Comdlg32 and copying the
 * source file to the chosen path. Save fills an OpenFileName structure and calls GetSaveFileName.
 * It raises OnSave with true after the copy, or with false when the dialog returns false.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

public class WindowsImageSaver : IImageSaver
{
    public Action<IImageSaver, bool> OnSave { get; set; }
    
    public void Save(string path, string mimeType)
    { 
        OpenFileName ofn = new OpenFileName();

        // The dialog API reads structSize to check the structure layout, so it must equal the
        // marshalled size.
        ofn.structSize = Marshal.SizeOf(ofn);
        ofn.filter = "Image(*.png;*.jpg;*.gif)\0*.png;*.jpg;*.gif\0\0";
        // A preallocated 256-character buffer receives the selected path, and maxFile tells the
        // dialog its capacity.
        ofn.file = new string(new char[256]);
        ofn.maxFile = ofn.file.Length;
        ofn.fileTitle = new string(new char[64]);
        ofn.maxFileTitle = ofn.fileTitle.Length;
        ofn.initialDir = Application.dataPath;
        ofn.title = "Save Image";
        ofn.defExt = "JPG|PNG|GIF";
        ofn.flags = 0x00080000 | 0x00000800 | 0x00000200 | 0x00000008;

        if (GetSaveFileName(ofn))
        {
            // Overwrite is true, so an existing file at the chosen path is replaced.
            File.Copy(path, ofn.file, true);
            OnSave?.Invoke(this, true);
        }
        else
            OnSave?.Invoke(this, false);
    }

    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    private static extern bool GetSaveFileName([In, Out] OpenFileName ofn);

    /// <summary>
    /// Managed mirror of the Win32 OPENFILENAME structure; fields are marshalled sequentially, so
    /// their order must not change.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private class OpenFileName
    {
        public int structSize;
        public IntPtr dlgOwner = IntPtr.Zero;
        public IntPtr instance = IntPtr.Zero;
        public string filter;
        public string customFilter;
        public int maxCustFilter;
        public int filterIndex;
        public string file;
        public int maxFile;
        public string fileTitle;
        public int maxFileTitle;
        public string initialDir;
        public string title;
        public int flags;
        public short fileOffset;
        public short fileExtension;
        public string defExt;
        public IntPtr custData = IntPtr.Zero;
        public IntPtr hook = IntPtr.Zero;
        public string templateName;
        public IntPtr reservedPtr = IntPtr.Zero;
        public int reservedInt;
        public int flagsEx;
    }
}
