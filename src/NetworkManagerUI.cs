/*
 * Wires three UI buttons to the shared Netcode network manager so a player can start a dedicated
 * server, a host (server plus local client) or a client.
 */
using UnityEngine;
using UnityEngine.UI;
using Unity.Netcode;

public class NetworkManagerUI : MonoBehaviour{

    public Button serverButton;
    public Button clientButton;
    public Button hostButton;

    private void Awake() {
        serverButton.onClick.AddListener(() => {
            NetworkManager.Singleton.StartServer();
        });
        hostButton.onClick.AddListener(() => {
            NetworkManager.Singleton.StartHost();
        });
        clientButton.onClick.AddListener(() => {
            NetworkManager.Singleton.StartClient();
        });
    }

}
