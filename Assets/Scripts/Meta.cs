using UnityEngine;

public class Meta : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// A name containing "ColliderBottom" is skipped even when it also contains "ColliderBody".
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!other.name.Contains("ColliderBottom"))
        {
            if (other.name.Contains("ColliderBody"))
            {
                
            }
        }
    }
}
