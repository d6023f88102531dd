/*
 * Plays the planet-gained or planet-lost sound on request, skipping any source that is not
 * assigned.
 */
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
      if(loseplanet != null){
        loseplanet.Play();
      }
    }
    public void playGain()
    {
      if(gainplanet != null){
        gainplanet.Play();
      }
    }

}
}
