/*
 * A stand-in for Unity's UI, scene management, TextMeshPro and Netcode packages, not the packages
 * themselves. The network manager only records its mode: no traffic is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Holds what a click calls; the host invokes it.
        /// </summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke() => listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame; the last call in a frame wins.
        /// </summary>
        public static void LoadScene(string sceneName) => World.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = World.activeScene };
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public float fontSize = 36;
    }

    public class TMP_Dropdown : Component
    {
        public int value;
    }

    public class TMP_InputField : Component
    {
        string content = "";

        public int characterLimit;

        /// <summary>
        /// Text that is typed or set is cut to characterLimit when that is above 0.
        /// </summary>
        public string text
        {
            get => content;
            set => content = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
        }
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}

namespace Unity.Netcode
{
    public class NetworkBehaviour : MonoBehaviour
    {
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Singleton;
        public string mode;

        void Awake()
        {
            Singleton = this;
        }

        public bool StartServer() => Begin("Server");
        public bool StartHost() => Begin("Host");
        public bool StartClient() => Begin("Client");

        bool Begin(string mode)
        {
            this.mode = mode;
            Debug.Log("Network manager started as " + mode);
            return true;
        }
    }
}
