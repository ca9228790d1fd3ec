/*
 * Starts a run once from UI input: it hides the menu, starts the music, then staggers the stone
 * rail, the player launch and the camera animation over three seconds. Reload restarts from scene
 * index 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{
    public Player player;
    public CameraManager cameraManager;
    public StoneRail stoneRail;
    public GameObject ui;
    public music mmm;
    bool active;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GameStart(){
        if(!active){
            active = true;
            StartCoroutine(StartGame());
            ui.SetActive(false);
            mmm.PlayGame();
        }
    }

    public void Reload(){
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// The stone rail is placed first; two seconds later the player is switched to the cart and
    /// launched.
    /// </summary>
    IEnumerator StartGame(){
        stoneRail.StartStone();
        yield return new WaitForSeconds(2f);
        player.SetState(CharacterState.Cart);
        player.ActivePlayer();
        yield return new WaitForSeconds(1f);
        cameraManager.ActiveCamera();
    }

    public void QuitGame(){
        Application.Quit();
    }
}
