/*
 * Holds the game's audio: PlayGame starts the background and stone sources together, and PlayVoice
 * plays the matching clip once for horse, tiger or beetle, while Cart plays nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class music : MonoBehaviour
{
    public AudioSource bgm;
    public AudioSource rider;
    public AudioSource stone;
    public AudioClip tiger;
    public AudioClip horse;
    public AudioClip beetle;

    public void PlayGame(){
        bgm.Play();
        stone.Play();
    }

    public void PlayVoice(CharacterState state){
        if(state == CharacterState.Horse){
            rider.PlayOneShot(horse);
        }else if(state == CharacterState.Tigher){
            rider.PlayOneShot(tiger);
        }else if(state == CharacterState.Beetle){
            rider.PlayOneShot(beetle);
        }
    }
}
