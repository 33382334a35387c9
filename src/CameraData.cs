/*
 * Asset holding a camera position, scale and speed as plain values.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "CameraData")]
public class CameraData : ScriptableObject
{
    public Vector3 Pos;
    public float Scale;
    public float Speed;
}
