using UnityEngine;

namespace SpaceHostCostToCost
{
public class SoundManager :
      MonoBehaviour
{
    public AudioSource gainplanet;
    public AudioSource loseplanet;


    public void playLose()
    {
      if(gainplanet != null){
        gainplanet.Play();
      }
    }
    public void playGain()
    {
      if(loseplanet != null){
        loseplanet.Play();
      }
    }

}
}
