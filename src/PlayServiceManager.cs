/*
 * Declares a component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class PlayServiceManager : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



}
