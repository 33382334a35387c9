/*
 * Each public no-argument method plays or stops one Sonity SoundEvent as 2D audio. The stop
 * methods pass true to Stop2D. PlayWater is the only one that checks its event for null first.
 */
using UnityEngine;

public class LocalSoundYCS : MonoBehaviour
{
   public Sonity.SoundEvent fishName;
   public Sonity.SoundEvent stopFishName;
   public Sonity.SoundEvent fishNameVox;
   public Sonity.SoundEvent glitterPlay;
   public Sonity.SoundEvent glitterStop;
   public Sonity.SoundEvent fishCan;
   public Sonity.SoundEvent nameSong;
   public Sonity.SoundEvent playWater;
   public Sonity.SoundEvent flingRod;
   public void FishName()
   {
        fishName.Play2D();

   }
   public void FishNameVOX()
   {
        fishNameVox.Play2D();
   }
   public void GlitterPlay()
   {
        glitterPlay.Play2D();
   }
   public void GlitterStop()
   {
        glitterStop.Stop2D(true);
   }
   public void FishCan()
   {
        fishCan.Play2D();
   }
   public void StopFishName()
   {
         stopFishName.Stop2D(true);
   }
   public void PlayWater(){
     // An unassigned water event is skipped silently.
     if(playWater != null){
          playWater.Play2D();
     } 
   }
   public void FlingRod()
   {
     flingRod.Play2D();
   }
   
}
