/*
 * Networked base holding a NetworkObject, SpriteRenderer and start position for subclasses.
 */
using Fusion;
using UnityEngine;

public class Entity : NetworkBehaviour
{
    protected NetworkObject net;
    protected SpriteRenderer sr;
    protected Vector3 startPos;
}
