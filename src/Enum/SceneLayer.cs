namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Layers of additively loaded scenes; each layer holds at most one scene.
    /// </summary>
    public enum SceneLayer
    {
        Garage,
        Level,
        Environment
    }
}
