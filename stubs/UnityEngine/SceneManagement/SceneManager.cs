// Stand-in for UnityEngine.SceneManagement.SceneManager and UnityEngine.AsyncOperation: a load's
// progress rises over frames to 0.9, then the scene switches and the operation is done.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation(sceneName);
            Player.loads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly string scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        internal void Advance()
        {
            if (progress < 0.9f - 1e-4f)
            {
                // Progress rises by a fixed 0.15 a frame: 0.9 on the sixth call and the switch on
                // the seventh, however large the scene.
                progress += 0.15f;
                if (progress > 0.9f) progress = 0.9f;
                return;
            }
            Player.loads.Remove(this);
            progress = 1f;
            isDone = true;
            Player.SwitchScene(scene);
        }
    }
}
