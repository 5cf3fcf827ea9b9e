/*
 * Moves four clouds left at _CloudSpeed units per second. Once a cloud's world x drops below
 * _MinXPoint, it jumps back to _MaxXPoint and keeps its y and z.
 */
using UnityEngine;

public class CloudMovementControls : MonoBehaviour
{
    public Transform[] _Cloud;
    public Vector3[] _CloudPosition;
    public float _MinXPoint = -146.8f;
    public float _MaxXPoint = -139.8f;
    public float _CloudSpeed = 0.1f;

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < 4; i++)
        {
            _Cloud[i].Translate(-_CloudSpeed*Time.deltaTime, 0, 0);
            if (_Cloud[i].position.x < _MinXPoint)
            {
                // With the default bounds, a cloud at -146.9 jumps to -139.8. _CloudPosition needs
                // at least four entries, the same as _Cloud.
                _CloudPosition[i].Set(_MaxXPoint, _Cloud[i].position.y,_Cloud[i].position.z);
                _Cloud[i].position = _CloudPosition[i];
            }
        }
    }
}
