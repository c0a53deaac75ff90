/// <summary>
/// Event carrying one CameraOverlays value, set once by the constructor.
/// </summary>
public class E_CameraOverlays : BaseEvent
{
    public CameraOverlays Effect;

    public E_CameraOverlays(CameraOverlays effect)
    {
        Effect = effect;
    }
}
