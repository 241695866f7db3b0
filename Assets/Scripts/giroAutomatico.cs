/*
 * Spins up to four wheel objects about their local x axis at 360 degrees per second, in the
 * negative direction. Any wheel left unassigned is skipped.
 */
using UnityEngine;

public class giroAutomatico : MonoBehaviour {

    /// <summary>
    /// Accumulated wheel angle in degrees, seeded from the object's rotation in Start; after two
    /// seconds it has dropped by 720.
    /// </summary>
    private float x;

    public GameObject ruedaTD;
    public GameObject ruedaTI;
    public GameObject ruedaDD;
    public GameObject ruedaDI;

    // Use this for initialization
    void Start () {
        x = this.gameObject.transform.rotation.x;
	}
	
	// Update is called once per frame
	void Update () {
        x -= 360f * Time.deltaTime;
        if (null != ruedaTD)
        {
            // Every wheel gets the same angle, so all of them turn in step.
            ruedaTD.transform.localRotation = Quaternion.Euler(new Vector3(x, this.gameObject.transform.rotation.y, this.gameObject.transform.rotation.z));
        }
        if (null != ruedaTI)
        {

            ruedaTI.transform.localRotation = Quaternion.Euler(new Vector3(x, this.gameObject.transform.rotation.y, this.gameObject.transform.rotation.z));
        }
        if (null != ruedaDD)
        {
            ruedaDD.transform.localRotation = Quaternion.Euler(new Vector3(x, this.gameObject.transform.rotation.y, this.gameObject.transform.rotation.z));
        }
        if (null != ruedaDI)
        {
            ruedaDI.transform.localRotation = Quaternion.Euler(new Vector3(x, this.gameObject.transform.rotation.y, this.gameObject.transform.rotation.z));
        }

    }
}
