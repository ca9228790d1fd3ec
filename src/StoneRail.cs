/*
 * Moves this object toward a point 3 units right of and 3 above the player, speeding up over time,
 * and ends the run once its x reaches the player's x plus 2. StartStone must be called first; it
 * places the object 3 units above the chunk left of the middle one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class StoneRail : MonoBehaviour
{
    bool start;
    public MapManager mapManager;
    public float speed;
    public float waitTime;
    public float speedAccele;
    bool finish;
    public Transform player;
    public GameObject finishPanel;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(start){
            if(player.position.x + 2f > this.transform.position.x){
                Vector3 dis = player.position + new Vector3(3,3,0) - this.transform.position;
                Vector3 speedV = dis.normalized*speed*Time.deltaTime + this.transform.position;
                this.transform.position = speedV;
                // Speed only grows while below 10, and only after waitTime has counted down to
                // zero.
                if(speed < 10f){// max speed
                    if(waitTime>0){
                        waitTime -= Time.deltaTime;
                    }else{
                        speed += speedAccele*Time.deltaTime;
                    }
                    
                }
            }else{
                GameFinish();
            }
        }
    }

    public void StartStone(){
        // chunkCount must be at least 2 so that halfChunk - 1 is a valid slot.
        int halfChunk = mapManager.chunkCount/2;
        Vector3 startPos = mapManager.currentCubes[halfChunk- 1].transform.position;
        transform.position = startPos + Vector3.up*3f;
        start = true;
    }

    void GameFinish(){
        if(!finish){
            finish = true;
            finishPanel.SetActive(true);
            Player.myplayer.StopMove();
        }
    }
}
