namespace cynoro.world
{
    /// <summary>
    /// The world built from the tilemap layers; World implements it.
    /// </summary>
    public interface IWorld
    {
    }
}
