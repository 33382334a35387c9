/*
 * Each frame, eases this camera's position and orthographic lens size toward the CameraData entry
 * chosen by CameraIndex, so other components change the shot by writing that index.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    CinemachineVirtualCamera _virtualCamera;
    public int CameraIndex;

    public List<CameraData> CameraPositions = new List<CameraData>();

    // Start is called before the first frame update
    void Start()
    {
        _virtualCamera = GetComponent<CinemachineVirtualCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Lerping by deltaTime times Speed each frame closes a share of the remaining gap, so
        // motion slows near the target. CameraIndex must be a valid index into CameraPositions.
        transform.position = Vector3.Lerp(transform.position, CameraPositions[CameraIndex].Pos, Time.deltaTime * CameraPositions[CameraIndex].Speed);
        _virtualCamera.m_Lens.OrthographicSize = Mathf.Lerp(_virtualCamera.m_Lens.OrthographicSize, CameraPositions[CameraIndex].Scale, Time.deltaTime * CameraPositions[CameraIndex].Speed);
    }
}
