/*
 * While the player or a layer-9 object is inside this trigger, objectToModify or petOpossum is
 * held each frame at the target's height plus a fixed offset. On exit it is put back to the height
 * recorded at Start.
 */
using UnityEngine;

public class boatAxis : MonoBehaviour
{
    public Transform target;
    public Transform objectToModify;
    public Transform petOpossum;
    public Vector3 altura;
    public Vector3 alturaPets;
    private float originalY;
    private float originalYopossum;
    public bool inBoat;
    public bool inBoatPet;


    void Start(){
        // The heights captured here are the resting heights that OnTriggerExit restores, so both
        // transforms should be at rest when Start runs.
        originalY = objectToModify.position.y;
        originalYopossum = petOpossum.position.y;
    }

    void Update()
    {
        if(inBoat){
            cambiarAltura();
        }
        if(inBoatPet){
            cambiarAlturaPet();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Verifica si la colisión es con el jugador
        if (other.CompareTag("Player"))
        {
            inBoat = true;

        }
        if (other.gameObject.layer == 9)
        {
            inBoatPet = true;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        
        // Verifica si la colisión es con el jugador
        if (other.CompareTag("Player"))
        {
            inBoat = false;
            Vector3 newPosition = objectToModify.position;
            newPosition.y = originalY;
            objectToModify.position = newPosition;
        }
        if (other.gameObject.layer == 9)
        {
            inBoatPet = false;
            Vector3 newPosition = petOpossum.position;
            newPosition.y = originalYopossum;
            petOpossum.position = newPosition;

        }
    }

    void cambiarAltura(){        
        Vector3 newPosition = objectToModify.position;
        newPosition.y = target.position.y;
        // Only Y is taken from the target; X and Z keep their current values before altura is
        // added. For example, a target at y=2 with altura (0,0.5,0) gives y=2.5.
        objectToModify.position = newPosition + altura;
    }
    void cambiarAlturaPet(){
        
        Vector3 newPosition = petOpossum.position;
        newPosition.y = target.position.y;
        petOpossum.position = newPosition + alturaPets;
    }
}
