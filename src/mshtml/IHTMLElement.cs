/*
 * Exposes an HTML element's markup and its text as string properties called through IDispatch;
 * LoginWindow reads innerHTML to detect a denial and innerText to take the PIN.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElement
    {
        // Properties:
        [DispId(-2147417086)]
        string innerHTML { [DispId(-2147417086)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(-2147417086)] set; }

        /// <summary>
        /// Returns the element's text without tags, so the PIN arrives free of markup.
        /// </summary>
        [DispId(-2147417085)]
        string innerText { [DispId(-2147417085)] [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(-2147417085)] set; }
    }
}
