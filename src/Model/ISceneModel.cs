using Assets.Scripts.Enum;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Loads scenes into layers and tells which parts of a level are loaded.
    /// </summary>
    public interface ISceneModel
    {
        bool LoadScene(string name, SceneLayer layer, bool reload);
        bool LoadScene(string name, SceneLayer layer);
        void ReloadLayer(SceneLayer layer);
        void Clear(SceneLayer layer);
        void ClearLayers(SceneLayer[] layers);
        bool EnvironmentLoaded { get; set; }
        bool CarLoaded { get; set; }
        bool GarageLoaded { get; set; }
        bool LevelLoading { get; set; }
        GameElement AfterGarageLoadedScreen { get; set; }
        string LastEnvironment { get; set; }
    }
}
