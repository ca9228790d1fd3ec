/*
 * Drives the player's 2D body: input and contacts push it forward, touching and leaving ground
 * switch playState between Ground and Air, and touching a rider swaps the visible character.
 * Update and the ground and stone contact handling do nothing until ActivePlayer is called, and
 * StopMove ends them again. The static myplayer is set in Start and read by Rider2 and StoneRail.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    Rigidbody2D myrigid;
    public static Player myplayer;
    public float minispeed;
    public float roation;
    public float currentR;
    public GameObject stateCart;
    public GameObject stateHorse;
    public GameObject stateBeetle;
    public GameObject stateTiger;
    public PlayState playState;
    public CharacterState characterState;
    bool action;
    public music mm;
    // Start is called before the first frame update
    void Start()
    {
        myrigid = GetComponent<Rigidbody2D>();
        myplayer = this;
    }

    // Update is called once per frame
    void Update()
    {
        if(action){
            if(playState == PlayState.Ground){
                if(myrigid.velocity.magnitude > 0.5f){
                    // The travel angle is in degrees from +x. Input raises currentR by 180 per
                    // second with no limit; without input, currentR only falls, at 20 per second,
                    // and only while the travel angle is below it.
                    roation = Vector2.SignedAngle(Vector2.right, myrigid.velocity);
                    if(roation < currentR && !Input.GetKey(KeyCode.Space) && !Input.GetMouseButton(0)){
                        currentR -= Time.deltaTime*20f;
                    }
                    if(Input.GetKey(KeyCode.Space) || Input.GetMouseButton(0)){
                        currentR += Time.deltaTime*180f;
                    }
                    transform.localEulerAngles = new Vector3(0, 0, currentR);
                    // Keeps horizontal speed at 1 or more in the ground state.
                    if(myrigid.velocity.x<1){
                        myrigid.velocity = new Vector2(1, myrigid.velocity.y);
                    }
                }
            }else {
                // Holding Space, or a click this frame, sets upward speed to 12 every frame it
                // applies.
                if(Input.GetKey(KeyCode.Space) || Input.GetMouseButtonDown(0)){
                    myrigid.velocity = new Vector2(myrigid.velocity.x, 12);
                }
                
            }
        }
    }

    public void StopMove(){
        action = false;
    }

    public void ActivePlayer(){
        gameObject.SetActive(true);
        // The rigidbody is fetched here as well, because Start has not run yet if the object
        // stayed inactive until this call.
        myrigid = GetComponent<Rigidbody2D>();
        myrigid.velocity = new Vector2(1f,1f)*8f;
        action = true;
    }

    void OnCollisionEnter2D(Collision2D collision){
        if(collision.transform.tag == "Ground" && playState == PlayState.Air){
            playState = PlayState.Ground;
            ToGround();
        }
        if(collision.transform.tag == "Rider"){
            Rider2 rider = collision.gameObject.GetComponent<Rider2>();
            // act marks a rider as taken, so a further contact with it does nothing; a rider of
            // the current character changes nothing.
            if(characterState!= rider.rider && !rider.act){
                SetState(rider.rider);
                myrigid.AddForce(Vector2.right*10, ForceMode2D.Impulse);
                mm.PlayVoice(rider.rider);
                rider.act = true;
                rider.gameObject.SetActive(false);
                Destroy(rider);
            }
        }
    }

    void OnCollisionExit2D(Collision2D collision){
        if(collision.transform.tag == "Ground" && playState == PlayState.Ground){
            playState = PlayState.Air;
            ToAir();
        }
    }

    void OnCollisionStay2D(Collision2D collision){
        if(action){
            if(collision.transform.tag == "Ground"){
                Vector2 current = myrigid.velocity;
                if(characterState == CharacterState.Cart){
                    // On a cart below 15, speed is raised to at least 4 and pushed by 20 each
                    // physics step; the other characters use 6 and 30 with a limit of 20.
                    if(current.x < 15f){
                        if(current.x <4f){
                            myrigid.velocity = new Vector2(4, current.y);
                        }
                        myrigid.AddForce(new Vector2(20f, 0f));
                    }
                }else{
                    if(current.x < 20f){// tiger beetle---
                        if(current.x < 6f){
                            myrigid.velocity = new Vector2(6, current.y);
                        }
                        myrigid.AddForce(new Vector2(30f, 0f));
                    }
                }
                
            }else if(collision.transform.tag == "Stone"){
                Vector2 current = myrigid.velocity;
                if(current.x <2f){
                    myrigid.velocity = new Vector2(2, current.y);
                }
            }
        }
            
    }

    void ToGround(){
        // The landing result depends on currentR: above 300 gives a small push, between 80 and 300
        // stops the body, and 80 or 300 exactly, or anything below 80, leaves velocity alone. For
        // example, 350 pushes and 200 stops; the rotation then resets to 0.
        if(currentR>300){
            myrigid.AddForce(Vector2.right*10);
        }
        if(currentR>80 && currentR < 300){
            myrigid.velocity = Vector2.zero;
        }
        currentR = 0f;
        transform.localEulerAngles = new Vector3(0, 0, currentR);
    }

    public void SetState(CharacterState state){
        // Only a change of character does anything; each of the four states shows exactly one
        // model.
        if(state!= characterState){
            switch(state)
            {
                case CharacterState.Cart :
                    stateCart.SetActive(true);
                    stateBeetle.SetActive(false);
                    stateHorse.SetActive(false);
                    stateTiger.SetActive(false);
                    break;
                case CharacterState.Beetle :
                    stateCart.SetActive(false);
                    stateBeetle.SetActive(true);
                    stateHorse.SetActive(false);
                    stateTiger.SetActive(false);
                    break;
                case CharacterState.Horse :
                    stateCart.SetActive(false);
                    stateBeetle.SetActive(false);
                    stateHorse.SetActive(true);
                    stateTiger.SetActive(false);
                    break;
                case CharacterState.Tigher :
                    stateCart.SetActive(false);
                    stateBeetle.SetActive(false);
                    stateHorse.SetActive(false);
                    stateTiger.SetActive(true);
                    break;
            }
            characterState = state;
        }
    }

    void ToAir(){

    }
}
