/*
 * Drives the pet hut menu and the pet pick-ups, keeping one of four pet objects active with its
 * matching check mark. Two records of the choice are kept in step: the static nullable equippedPet
 * shared by every button, and equippedPetID on loopFrogSpawn, which is the enum value plus one,
 * with 0 for none. SelectPet toggles this button's pet from the menu, while the equip methods,
 * called by pick-up scripts such as takeFrog and crowTake, first leave a despawn particle where
 * the old pet was and then switch. Two achievement checks follow each equip.
 */
using UnityEngine;

public class PetHutButton : MonoBehaviour
{
    /// <summary>
    /// Values run 0 to 3, one less than the equippedPetID each pet writes, so Frog 0 becomes 1 and
    /// Opossum 3 becomes 4.
    /// </summary>
    public enum PetTypeButton : int
    {
        Frog = 0,
        Crow = 1,
        Bat = 2, 
        Opossum = 3,
    }

    public GameObject petFrog;
    public GameObject petCrow;
    public GameObject petBat;
    public GameObject petOpossum;

    public GameObject checkFrog;
    public GameObject checkCrow;
    public GameObject checkBat;
    public GameObject checkOpossum;

    public PetTypeButton selectedPetTypeButton; // Store the selected pet type

    private AudioSource source;

    public GameObject firstUIbutton;
    public ParticleSystem hearts;
    public GameObject petHand, heartsBat, heartsOpossum;
    public Transform player;
    /// <summary>
    /// Static, so every button instance sees the same equipped pet and can tell when its own pet is
    /// already on; null means no pet.
    /// </summary>
    private static PetTypeButton? equippedPet = null; // Track the currently equipped pet

    public loopFrogSpawn loopFrogSpawn;

    public Vector3 hutPosition;

    public GameObject particleDespawnPet, crowPetParticlePos, batPetParticlePos;

    public AchievementTest achievementTest;

    void Start()
    {
        source = GetComponent<AudioSource>();
        // Because equippedPet outlives this object as a static, it is cleared here whenever
        // loopFrogSpawn reports 0, so both records agree before the first click.
        if (loopFrogSpawn.equippedPetID == 0) equippedPet = null; // a stale pet from before a reload
    }

    // Called when the "Select" button is clicked
    public void SelectPet()
    {
        // A null equippedPet never equals a pet type, so the first click on any button goes to the
        // equip branch; a second click on the same button unequips.
        if (equippedPet == selectedPetTypeButton)
        {
            // Deselect the pet if it's already equipped
            petFrog.SetActive(false);
            petCrow.SetActive(false);
            petBat.SetActive(false);
            petOpossum.SetActive(false);

            checkFrog.SetActive(false);
            checkCrow.SetActive(false);
            checkBat.SetActive(false);
            checkOpossum.SetActive(false);

            equippedPet = null;
            // Both records are cleared together, leaving every pet and check mark hidden.
            loopFrogSpawn.equippedPetID = 0;
        }
        else
        {
            // Equip the selected pet
            equippedPet = selectedPetTypeButton;

            firstUIbutton.SetActive(false);
            // Each branch below leaves only its own pet and check mark active, plays the button
            // sound and writes the ID; picking Bat, for example, stores 3.
            if (selectedPetTypeButton == PetTypeButton.Frog)
            {
                petFrog.SetActive(true);
                petCrow.SetActive(false);
                petBat.SetActive(false);
                petOpossum.SetActive(false);


                // Frog and opossum are placed at hutPosition, while crow and bat start at the
                // player's position.
                petFrog.transform.position = hutPosition;

                checkFrog.SetActive(true);
                checkCrow.SetActive(false);
                checkBat.SetActive(false);
                checkOpossum.SetActive(false);
                source.Play();

                loopFrogSpawn.equippedPetID = 1;
            }
            else if (selectedPetTypeButton == PetTypeButton.Crow)
            {
                petFrog.SetActive(false);
                petCrow.SetActive(true);
                petBat.SetActive(false);
                petOpossum.SetActive(false);

                petCrow.transform.position = player.position;

                checkFrog.SetActive(false);
                checkCrow.SetActive(true);
                checkBat.SetActive(false);
                checkOpossum.SetActive(false);
                source.Play();

                loopFrogSpawn.equippedPetID = 2;
            }
            else if (selectedPetTypeButton == PetTypeButton.Bat)
            {
                petFrog.SetActive(false);
                petCrow.SetActive(false);
                petBat.SetActive(true);
                petOpossum.SetActive(false);

                petBat.transform.position = player.position;

                checkFrog.SetActive(false);
                checkCrow.SetActive(false);
                checkBat.SetActive(true);
                checkOpossum.SetActive(false);
                source.Play();

                loopFrogSpawn.equippedPetID = 3;
            }
            else if (selectedPetTypeButton == PetTypeButton.Opossum)
            {
                petFrog.SetActive(false);
                petCrow.SetActive(false);
                petBat.SetActive(false);
                petOpossum.SetActive(true);

                petOpossum.transform.position = hutPosition;

                checkFrog.SetActive(false);
                checkCrow.SetActive(false);
                checkBat.SetActive(false);
                checkOpossum.SetActive(true);
                source.Play();

                loopFrogSpawn.equippedPetID = 4;
            }
        }
    }

    /// <summary>
    /// The four equip methods share one pattern: equippedPetID, still naming the old pet, picks
    /// where the despawn particle appears, then the new pet becomes the only active one and both
    /// records are updated. With the crow equipped (ID 2), equipFrog spawns the particle at
    /// crowPetParticlePos and ends with ID 1 and equippedPet Frog. The particle also appears when
    /// the same pet is equipped again.
    /// </summary>
    public void equipFrog()
    {
        // Spawn a despawn particle at the position of the previously active pet
        if (loopFrogSpawn.equippedPetID == 1)
        {
            Instantiate(particleDespawnPet, petFrog.transform.position, petFrog.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 2)
        {
            // Crow and bat use separate marker objects for the particle, while frog and opossum
            // use their own pet transforms.
            Instantiate(particleDespawnPet, crowPetParticlePos.transform.position, crowPetParticlePos.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 3)
        {
            Instantiate(particleDespawnPet, batPetParticlePos.transform.position, batPetParticlePos.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 4)
        {
            Instantiate(particleDespawnPet, petOpossum.transform.position, petOpossum.transform.rotation);
        }

        // SetFrog as active, others as inactive
        petFrog.SetActive(true);
        petCrow.SetActive(false);
        petBat.SetActive(false);
        petOpossum.SetActive(false);

        // Only the frog turns on petHand and plays the hearts particle system; bat and opossum
        // enable their own heart objects, and the crow none.
        petHand.SetActive(true);

        hearts.Play();

        checkFrog.SetActive(true);
        checkCrow.SetActive(false);
        checkBat.SetActive(false);
        checkOpossum.SetActive(false);

        loopFrogSpawn.equippedPetID = 1;
        equippedPet = PetTypeButton.Frog;

        // achievement6check runs at once and achievement7check one second later through achDelay.
        achievementTest.achievement6check();

        Invoke("achDelay", 1f);
    }

    /// <summary>
    /// Same as equipFrog but shows the crow, and turns on no hearts object.
    /// </summary>
    public void equipCrow()
    {
        if (loopFrogSpawn.equippedPetID == 1)
        {
            Instantiate(particleDespawnPet, petFrog.transform.position, petFrog.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 2)
        {
            Instantiate(particleDespawnPet, crowPetParticlePos.transform.position, crowPetParticlePos.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 3)
        {
            Instantiate(particleDespawnPet, batPetParticlePos.transform.position, batPetParticlePos.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 4)
        {
            Instantiate(particleDespawnPet, petOpossum.transform.position, petOpossum.transform.rotation);
        }

        // Set Crow as active, others as inactive
        petFrog.SetActive(false);
        petCrow.SetActive(true);
        petBat.SetActive(false);
        petOpossum.SetActive(false);

        checkFrog.SetActive(false);
        checkCrow.SetActive(true);
        checkBat.SetActive(false);
        checkOpossum.SetActive(false);

        loopFrogSpawn.equippedPetID = 2;
        equippedPet = PetTypeButton.Crow;

        achievementTest.achievement6check();

        Invoke("achDelay", 1f);

    }

    /// <summary>
    /// Same pattern, showing the bat and enabling heartsBat.
    /// </summary>
    public void equipBat()
    {
        if (loopFrogSpawn.equippedPetID == 1)
        {
            Instantiate(particleDespawnPet, petFrog.transform.position, petFrog.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 2)
        {
            Instantiate(particleDespawnPet, crowPetParticlePos.transform.position, crowPetParticlePos.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 3)
        {
            Instantiate(particleDespawnPet, batPetParticlePos.transform.position, batPetParticlePos.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 4)
        {
            Instantiate(particleDespawnPet, petOpossum.transform.position, petOpossum.transform.rotation);
        }

        // Set Bat as active, others as inactive
        petFrog.SetActive(false);
        petCrow.SetActive(false);
        petBat.SetActive(true);
        petOpossum.SetActive(false);

        heartsBat.SetActive(true);

        checkFrog.SetActive(false);
        checkCrow.SetActive(false);
        checkBat.SetActive(true);
        checkOpossum.SetActive(false);

        loopFrogSpawn.equippedPetID = 3;
        equippedPet = PetTypeButton.Bat;

        achievementTest.achievement6check();

        Invoke("achDelay", 1f);
    }

    /// <summary>
    /// Same pattern, showing the opossum and enabling heartsOpossum.
    /// </summary>
    public void equipOpossum()
    {
        if (loopFrogSpawn.equippedPetID == 1)
        {
            Instantiate(particleDespawnPet, petFrog.transform.position, petFrog.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 2)
        {
            Instantiate(particleDespawnPet, crowPetParticlePos.transform.position, crowPetParticlePos.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 3)
        {
            Instantiate(particleDespawnPet, batPetParticlePos.transform.position, batPetParticlePos.transform.rotation);
        }
        else if (loopFrogSpawn.equippedPetID == 4)
        {
            Instantiate(particleDespawnPet, petOpossum.transform.position, petOpossum.transform.rotation);
        }

        // Set Opossum as active, others as inactive
        petFrog.SetActive(false);
        petCrow.SetActive(false);
        petBat.SetActive(false);
        petOpossum.SetActive(true);

        heartsOpossum.SetActive(true);

        checkFrog.SetActive(false);
        checkCrow.SetActive(false);
        checkBat.SetActive(false);
        checkOpossum.SetActive(true);

        loopFrogSpawn.equippedPetID = 4;
        equippedPet = PetTypeButton.Opossum;

        achievementTest.achievement6check();

        Invoke("achDelay", 1f);
    }

    /// <summary>
    /// Reached only through the string Invoke calls in the equip methods, so its name must match
    /// them; the compiler will not flag a rename.
    /// </summary>
    private void achDelay()
    {
        achievementTest.achievement7check();
    }
}
