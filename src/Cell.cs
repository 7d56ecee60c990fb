/// <summary>
/// Integer coordinates of a map cell.
/// </summary>
public class Cell
{
    public Cell(int x, int z)
    {
        this.x = x;
        this.z = z;
    }

    public int x { get; private set; }

    public int z { get; private set; }
}
