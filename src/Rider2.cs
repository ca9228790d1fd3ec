/*
 * A rider that keeps moving while on ground and removes this component once it is more than 50
 * units from the player; it reads Player.myplayer, which must already be set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Rider2 : MonoBehaviour
{
    Rigidbody2D myrigid;
    public float minispeed;
    public CharacterState rider;
    public bool act;
    // Start is called before the first frame update
    void Start()
    {
        myrigid = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if((this.transform.position - Player.myplayer.transform.position).magnitude > 50 ){
            Destroy(this);
        }
    }

    void OnCollisionStay2D(Collision2D collision){
        if(collision.transform.tag == "Ground"){
            Vector2 current = myrigid.velocity;
            // Below 10, horizontal speed is set to minispeed, not raised by it.
            if(current.x <10f){
                myrigid.velocity = new Vector2(minispeed, current.y);
            }
        }
    }
}
