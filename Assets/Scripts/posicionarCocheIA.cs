/*
 * Each frame this car is snapped to its target's local x and z and takes the target's rotation,
 * keeping its current y.
 */
using UnityEngine;

public class posicionarCocheIA : MonoBehaviour {

    public GameObject target;
    public Rigidbody rigid;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        this.gameObject.transform.localPosition = new Vector3(target.transform.localPosition.x, this.gameObject.transform.position.y, target.transform.localPosition.z);
        // The rotation is written while constraints are cleared, and FreezeRotation is set again
        // afterwards so physics does not rotate the car between frames.
        rigid.constraints = RigidbodyConstraints.None;
        this.gameObject.transform.rotation = Quaternion.Euler(target.transform.localRotation.eulerAngles);
        print("x: " + target.transform.localRotation.x);
        print("y: " + target.transform.localRotation.y);
        print("z: " + target.transform.localRotation.z);
        rigid.constraints = RigidbodyConstraints.FreezeRotation;
    }
}
