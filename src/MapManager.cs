/*
 * Keeps a sliding window of chunkCount terrain chunks around target. InitChunk fills the window
 * and places home and target above the middle chunk. GroundUpdate then checks every 0.2 seconds;
 * once target passes the middle chunk, it appends a chunk on the right, drops the leftmost one and
 * sometimes spawns a rider ahead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    
    bool startGround;
    public Transform target;
    int currentChunk;
    int subChunkHigh;
    public int chunkLenth;
    public int chunkCount;
    public CubeRender[] currentCubes;
    public GameObject block;
    public GameObject home;
    public RiderManagrt riderManagrt;
    // Start is called before the first frame update
    void Start()
    {
        InitChunk();
        StartGame();
    }

    public void StartGame(){
        if(!startGround){
            startGround = true;
            StartCoroutine(GroundUpdate());
        }
    }

    public void InitChunk(){
        if(chunkCount >0 ){
            int halfChunk = chunkCount/2;
            // Numbering starts at -halfChunk so the middle slot holds chunk 0; with chunkCount 5,
            // chunks -2 to 2 are made and currentCubes[2] sits at x 0.
            currentChunk = -halfChunk;
            currentCubes = new CubeRender[chunkCount];
            for(int i=0;i<chunkCount;i++){
                AddCube();
            }
            if(target != null){
                home.transform.position = currentCubes[halfChunk].transform.position + Vector3.up*0.5f + Vector3.forward*0.45f + Vector3.right*0.5f;
                target.transform.position = currentCubes[halfChunk].transform.position + Vector3.up*4 + Vector3.forward*0.5f;
            }
        }
    }

    void AddCube(){// add a chunk each time
        // subChunkHigh carries the summed last-column heights, so each chunk starts level with the
        // previous chunk's last column.
        Vector3 pos = currentChunk*chunkLenth*Vector3.right + subChunkHigh*Vector3.up;
        GameObject go = Instantiate(block, pos, Quaternion.identity, this.transform);
        CubeRender cr = go.GetComponent<CubeRender>();
        int lastHigh = cr.SetChunk(chunkLenth);
        cr.GenerateChunk();
        subChunkHigh += lastHigh;
        // Slots shift left and the new chunk takes the last one; during InitChunk the dropped slot
        // is still null, so nothing is destroyed.
        CubeRender removeCube = currentCubes[0];
        for(int i=0;i<currentCubes.Length;i++){
            if(i<currentCubes.Length - 1){
                currentCubes[i] = currentCubes[i+1];
            }else{
                currentCubes[i] = cr;
            }
        }
        if(removeCube!= null){
            Destroy(removeCube.gameObject);
        }
        currentChunk += 1;
    }

    IEnumerator GroundUpdate(){
        while(true){
            if(target !=null && target.transform.position.x > currentCubes[currentCubes.Length/2].transform.position.x){
                AddCube();
                // A float above 0.85 gives about a 15% chance per new chunk; the rider goes 10
                // units right of the middle chunk, unparented.
                if(chunkCount > 1 && Random.Range(0f, 1f)>0.85f){
                    GenerateRider();
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    
    void GenerateRider(){
        int num = Random.Range(0,riderManagrt.riders.Length);
        Instantiate( riderManagrt.riders[num], currentCubes[currentCubes.Length/2].transform.position + Vector3.right*10, Quaternion.identity);
    }

}
