// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host's builder makes the scene.
namespace UnityEngine.SceneManagement;

public enum LoadSceneMode
{
    Single,
}

public static class SceneManager
{
    /// <summary>
    /// The scene replaces the current one at the end of the frame in which its activation is
    /// allowed.
    /// </summary>
    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
    {
        return Player.LoadSceneAsync(sceneBuildIndex);
    }
}
