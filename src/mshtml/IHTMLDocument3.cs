/*
 * Declares the one IDispatch member of the browser document that LoginWindow needs: an element
 * lookup by id string.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument3
    {
        [DispId(0x440)]
        IHTMLElement getElementById([In, MarshalAs(UnmanagedType.BStr)] string v);
    }
}
