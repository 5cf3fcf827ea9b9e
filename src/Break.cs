/*
 * Sets both rear wheel colliders to negative maximum torque while the left button stays held after
 * pressing the object named "1", and swaps that object's material between the pressed and
 * unpressed looks. Each frame a ray from _TestCamera through the cursor finds the object.
 * Releasing the button, or a ray that hits nothing within 1000 units, ends the hold.
 */
using UnityEngine;
public class Break : MonoBehaviour {
    public Material unpressImage1;
    public Material _pressImage1;
    private int i;
    public Camera _TestCamera;
    private bool test = false;

    public CarController _CarController;
    // Use this for initialization
    void Start () {
        _CarController = GameObject.FindGameObjectWithTag("Car").GetComponent<CarController>();
            }
    
    // Update is called once per frame
    void Update () {
        Ray ray = _TestCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // A cursor over empty space cancels the hold even with the button still down, but pointing
        // at another collider keeps it.
        if (!Physics.Raycast(ray, out hit, 1000.0f))
        {
            test = false;
        }

        if (test == true)
        {
            i++;
            print(i);
            // Nothing in this class resets motorTorque when the hold ends, so the wheels keep this
            // value until other code changes it.
            _CarController._RLWheelCollider.motorTorque = -_CarController._MaxTorque * 1;
            _CarController._RRWheelCollider.motorTorque = -_CarController._MaxTorque * 1;
        }
        else
        {
            GameObject.Find("1").renderer.material = unpressImage1;
        }

        Ray ray2 = _TestCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit2;
        // This check runs after the torque step, so torque first reaches the wheels on the frame
        // after the press.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray2, out hit2, 1000.0f)&&hit2.collider.name=="1")
        {
            switch (hit2.collider.name)
            {
                case "1":
                   hit2.transform.renderer.material = _pressImage1;
                    break;
            }
            test = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            test = false;
        }

    }
}
