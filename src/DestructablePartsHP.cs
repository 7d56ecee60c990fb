/// <summary>
/// Hit points of a destructible chunk of terrain; Tile reads the chunk's container.
/// </summary>
public class DestructablePartsHP : ContainerComponent
{
    public Container ParentContainer
    {
        get { return parentContainer; }
    }
}
