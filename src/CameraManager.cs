using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    bool following;
    public Transform target;
    public Animator cameraA;
    // Start is called before the first frame update
    void Start()
    {
        if(!following){
            following =true;
        }
    }

    /// <summary>
    /// Plays the "active" state on the assigned camera Animator; GameManager calls this one second
    /// after the player starts.
    /// </summary>
    public void ActiveCamera(){
        cameraA.Play("active");
    }
    // Update is called once per frame
    void Update()
    {
        if(following){
            this.transform.position = target.position;
        }
    }

    /// <summary>
    /// Nothing shown starts this coroutine; Update already moves the camera onto the target every
    /// frame while following is set.
    /// </summary>
    IEnumerator StartFollowing(){
        while(following){
            transform.position = target.position;
            yield return new WaitForEndOfFrame();
        }
    }

}
