/*
 * A MonoBehaviour with no members of its own.
 */
using UnityEngine;

[System.Serializable]
public class IhminenUI : MonoBehaviour {}
