/*
 * Spins up to four wheel objects about their local x axis at 360 degrees per second while spinning
 * is enabled, giving all of them the same angle each frame. The public methods switch spinning on
 * or off and choose the direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class rotacion_reloj : MonoBehaviour {
    private float x;
    // Use this for initialization 
    void Start () {
        // Starts from the x component of the rotation quaternion, not from an angle in degrees.
        x = gameObject.transform.rotation.x;
        puedeGirar = false;
        giroInverso = false;
    }

    // Update is called once per frame 
    void Update () 
    {
        if (puedeGirar)
        {
            if (giroInverso)
            {
                // At 60 fps this adds 6 degrees per frame; x is never wrapped.
                x += 360f * Time.deltaTime;
            }
            else
            {
                x -= 360f * Time.deltaTime;
            }
            // Each wheel is optional, and an unassigned slot is skipped.
            if (null != ruedaTD)
            {
                ruedaTD.transform.localRotation = Quaternion.Euler(new Vector3(x, gameObject.transform.rotation.y, gameObject.transform.rotation.z));
            }
            if (null != ruedaTI)
            {
                ruedaTI.transform.localRotation = Quaternion.Euler(new Vector3(x, gameObject.transform.rotation.y, gameObject.transform.rotation.z));
            }
            if (null != ruedaDD)
            {
                ruedaDD.transform.localRotation = Quaternion.Euler(new Vector3(x, gameObject.transform.rotation.y, gameObject.transform.rotation.z));
            }
            if (null != ruedaDI)
            {
                ruedaDI.transform.localRotation = Quaternion.Euler(new Vector3(x, gameObject.transform.rotation.y, gameObject.transform.rotation.z));
            }
        }
    }
    /// <summary>
    /// Static, so any instance's calls start or stop every instance's wheels, while giroInverso
    /// stays per instance.
    /// </summary>
    public static bool puedeGirar;
    public GameObject ruedaTD;
    public GameObject ruedaTI;
    public GameObject ruedaDD;
    public GameObject ruedaDI;
    bool giroInverso;
    public void girar()
    {
        puedeGirar = true;
    }
    public void cancelGiro()
    {
        puedeGirar = false;
    }
    public void frenar()
    {
        giroInverso = true;
        puedeGirar = true;
    }
    /// <summary>
    /// Also resets direction, so a later girar spins forward.
    /// </summary>
    public void cancelFrenar()
    {
        giroInverso = false;
        puedeGirar = false;
    }
}
