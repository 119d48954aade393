/*
 * Declares the browser's load states, a numbered set of browser fields and a COM dispatch
 * interface that receives navigation events.
 */
namespace BrowserViews
{
  using System;
  using System.Runtime.InteropServices;

  public enum LoadState
  {
    None = 0,
    Pending = 1,
    Running = 2,
    Done = 3,
  }

  public enum BrowserField
  {
    Title = 1,
    Url = 2,
    Body = 3,
    Header = 4,
    Footer = 5,
    Width = 6,
    Height = 7,
    Left = 8,
    Top = 9,
    Status = 10,
    Flags = 11,
    Ready = 12,
    Busy = 13,
    Loading = 14,
    Complete = 15,
    Error = 16,
    Cancelled = 17,
    Timeout = 18,
    Retry = 19,
    Focus = 20,
    Scroll = 21,
    Zoom = 22,
    Encoding = 23,
    Cookie = 24,
    Referrer = 25,
    Protocol = 26,
    Host = 27,
    Port = 28,
    Path = 29,
    Query = 30,
  }

  /// <summary>
  /// The runtime matches events to these methods by the interface Guid and the DispId values, not
  /// by the method names. cancel is passed by reference so that a handler can set it.
  /// </summary>
  [Guid("eab22ac2-30c1-11cf-a7eb-0000c05bae0b")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IWebBrowserEvents
  {
    [DispId(100)]
    void RaiseBeforeNavigate(string url, int flags, string targetFrameName, ref object postData, string headers, ref bool cancel);

    [DispId(101)]
    void RaiseNavigateComplete(string url);
  }
}
