/// <summary>
/// Its own static overlay, CameraFade&lt;CameraFade4&gt;'s, fades independently of the other fade
/// classes.
/// </summary>
public class CameraFade4 : CameraFade<CameraFade4> {
}
