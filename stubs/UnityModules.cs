// Stand-ins for Unity's NavMeshAgent and SceneManager, and TextMesh Pro's TMP_Text.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        /// <summary>
        /// Setting destination never moves the agent, unlike Unity's.
        /// </summary>
        public Vector3 destination;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action[] scenes;

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            scenes[sceneBuildIndex]();
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
