using UnityEngine;

public class CloudMover : MonoBehaviour
{
    [SerializeField] Transform[] clouds;
    [SerializeField] Vector3 direction = Vector3.right;
    [SerializeField] float windSpeed = 1f, maxPos = 10.5f;

    private void Update()
    {
        for (int i = 0; i < clouds.Length; i++)
        {
            clouds[i].transform.localPosition += (direction * windSpeed) * Time.deltaTime;
            // A cloud past maxPos jumps to the mirrored start, e.g. x 10.5 returns to -10.5. Its y
            // and z stay.
            if (clouds[i].transform.localPosition.x >= maxPos)
            {
                clouds[i].transform.localPosition = new Vector3(maxPos * -direction.x, clouds[i].transform.localPosition.y, clouds[i].transform.localPosition.z);
            }
        }
    }
}
