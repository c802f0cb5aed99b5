// Stand-in for Photon Fusion (Fusion), not its code: one local peer and no server. A runner started in Single
// or Shared mode takes in the scene's NetworkObjects and the ones it spawns; the local peer holds state
// authority over each; an [Rpc] runs locally. [Networked(OnChanged)] reports changes from other peers,
// and there are none.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Fusion
{
    public enum GameMode { Single, Shared }

    public class StartGameArgs
    {
        public GameMode GameMode;
    }

    public class NetworkObject : MonoBehaviour
    {
        internal NetworkRunner runner;
        public bool IsValid => runner != null;
        public bool HasStateAuthority => IsValid;
        public void RequestStateAuthority() { }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkRunner Runner { get; set; }
        public virtual void Spawned() { }
    }

    public class NetworkRunner : MonoBehaviour
    {
        public GameMode GameMode { get; private set; }

        public Task StartGame(StartGameArgs args)
        {
            GameMode = args.GameMode;
            foreach (var o in FindObjectsOfType<NetworkObject>()) Attach(o);
            return Task.CompletedTask;
        }

        public NetworkObject Spawn(NetworkObject prefab, Vector3? position = null)
        {
            var o = Instantiate(prefab);
            if (position != null) o.transform.position = position.Value;
            Attach(o);
            return o;
        }

        public void Despawn(NetworkObject networkObject) => Destroy(networkObject.gameObject);

        void Attach(NetworkObject o)
        {
            o.runner = this;
            foreach (var b in o.GetComponentsInChildren<NetworkBehaviour>())
            {
                b.Runner = this;
                b.Spawned();
            }
        }
    }

    public struct Changed<T> where T : NetworkBehaviour
    {
        public T Behaviour;
    }

    public class NetworkedAttribute : Attribute
    {
        public string OnChanged;
    }

    public class RpcAttribute : Attribute { }
}
