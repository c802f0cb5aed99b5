/*
 * NPC asset holding its list of conversations.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPC : ScriptableObject
{
    public List<Convo> Dialogue;
}
