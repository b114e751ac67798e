/// <summary>
/// Its own static overlay, CameraFade&lt;CameraFade2&gt;'s, fades independently of the other fade
/// classes.
/// </summary>
public class CameraFade2 : CameraFade<CameraFade2> {
}
