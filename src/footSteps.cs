/*
 * Plays one footstep per stepSound call. The surface flags choose the clip, the random volume and
 * pitch ranges and the smoke colour, with a grass default when no flag is set.
 */
using UnityEngine;

public class footSteps : MonoBehaviour
{
    public bool onWood, onCropDirt, onStone;
    public AudioSource source;
    public AudioClip dirtStep, woodStep;
    public ParticleSystem stepSmoke;
    public Color grass, wood, cropDirt;

    public void stepSound()
    {
        // The checks are independent: with several flags true, each later block restarts the
        // sound, so stone overrides crop dirt, which overrides wood.
        if(onWood == true)
        {
            // The clip goes to source, while volume, pitch and Play use this object's own
            // AudioSource, so source must be that same component.
            source.clip = woodStep;
            GetComponent<AudioSource>().volume = Random.Range(0.34f, 0.58f);
            GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
            GetComponent<AudioSource>().Play();
            stepSmoke.startColor = wood;
            stepSmoke.Play();
        }
        if(onCropDirt == true)
        {
            source.clip = dirtStep;
            GetComponent<AudioSource>().volume = Random.Range(0.34f, 0.58f);
            GetComponent<AudioSource>().pitch = Random.Range(1.12f, 1.6f);
            GetComponent<AudioSource>().Play();
            stepSmoke.startColor = cropDirt;
            stepSmoke.Play();
        }

        if(onStone == true)
        {
            // Stone reuses the wood clip and colour, but pitched up to 1.58–1.8 and much quieter.
            source.clip = woodStep;
            GetComponent<AudioSource>().volume = Random.Range(0.1f, 0.24f);
            GetComponent<AudioSource>().pitch = Random.Range(1.58f, 1.8f);
            GetComponent<AudioSource>().Play();
            stepSmoke.startColor = wood;
            stepSmoke.Play();
        }

        if(onWood == false && onCropDirt == false && onStone == false)
        {
            source.clip = dirtStep;
            GetComponent<AudioSource>().volume = Random.Range(0.28f, 0.5f);
            GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.1f);
            GetComponent<AudioSource>().Play();
            stepSmoke.startColor = grass;
            stepSmoke.Play();
        }
    }
}
