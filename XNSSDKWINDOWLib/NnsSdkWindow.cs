/*
 * Declares delegate signatures for right-button mouse, raw video frame and window resize events,
 * each marked ComVisible(false) so the delegates stay out of COM exports.
 */
using System.Runtime.InteropServices;

namespace XNSSDKWINDOWLib
{
[ComVisible(false)]
public delegate void _DXnsSdkWindowEvents_OnRButtonDblClkEventHandler(int nFlags, int nX, int nY);
[ComVisible(false)]
public delegate void _DXnsSdkWindowEvents_OnRButtonDownEventHandler(int nFlags, int nX, int nY);
[ComVisible(false)]
public delegate void _DXnsSdkWindowEvents_OnRButtonUpEventHandler(int nFlags, int nX, int nY);
/// <summary>
/// The video buffer arrives as an int value named pVideoData, with its size given separately in
/// nVideoSize.
/// </summary>
[ComVisible(false)]
public delegate void _DXnsSdkWindowEvents_OnVideoRawDataReceivedEventHandler(int nDeviceID, int nControlID, int nWidth, int nHeight, int nVideoSize, int pVideoData);
[ComVisible(false)]
public delegate void _DXnsSdkWindowEvents_OnWindowSizeChangedEventHandler(int lWidth, int lHeight);
}
