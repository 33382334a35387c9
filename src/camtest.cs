/*
 * Pressing J moves the CameraController to its next shot, wrapping back to index 0 after the last
 * entry.
 */
using UnityEngine;

public class camtest : MonoBehaviour
{
    [SerializeField] CameraController cc;
   private void Update()
   {
       if(Input.GetKeyDown(KeyCode.J))
       {
           cc.CameraIndex++;
           if(cc.CameraIndex>= cc.CameraPositions.Count) cc.CameraIndex =0;
       }
   }
}
