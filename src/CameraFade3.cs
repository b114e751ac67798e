/// <summary>
/// Its own static overlay, CameraFade&lt;CameraFade3&gt;'s, fades independently of the other fade
/// classes.
/// </summary>
public class CameraFade3 : CameraFade<CameraFade3> {
}
