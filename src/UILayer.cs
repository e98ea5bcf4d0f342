/// <summary>
/// Layer numbers of the named layers; a panel on a higher number draws over the lower ones.
/// </summary>
public enum UILayer
{
    Bottom = 1,
    Middle = 5,
    // Also the layer of OpenPanel without a layer.
    Second = 15,
}
