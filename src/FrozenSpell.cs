using UnityEngine;

public class FrozenSpell : MonoBehaviour {
   

    // Use this for initialization
    private void Start () {
	    
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
}
