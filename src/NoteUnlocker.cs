using UnityEngine;

/// <summary>
/// Unlocks one note when the player walks in and also spawns the monster note, persisting both in
/// PlayerPrefs.
/// </summary>
public class NoteUnlocker : MonoBehaviour
{
    public NoteManager noteManager;  // Referencia al NoteManager
    /// <summary>
    /// 1-based like NoteManager.currentNoteIndex; values outside 1..Count skip the unlock but still
    /// spawn the monster note.
    /// </summary>
    public int noteIndexToUnlock = 1;  // Índice de la nota a desbloquear

    /// <summary>
    /// Must match NoteManager's key, since both write the same saved string.
    /// </summary>
    private const string NotesUnlockedKey = "NotesUnlocked"; // Clave en PlayerPrefs
    public GameObject monsterNoteObj;
    public GameObject monsterNoteTrigger;
    public bool isWendeergo;
    public AchievementTest achievementTest;

    void Start()
    {
        // Loads into the shared NoteManager list, so noteManager must be assigned here even though
        // the trigger checks it for null.
        LoadNotesUnlocked(); // Cargar estado guardado al iniciar
    }

    // Detecta cuando el jugador entra en el trigger
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))  // Aseguramos que sea el jugador
        {
            if (noteManager != null && noteIndexToUnlock > 0 && noteIndexToUnlock <= noteManager.notesUnlocked.Count)
            {
                // Cambia el estado de la nota a "desbloqueada"
                noteManager.notesUnlocked[noteIndexToUnlock - 1] = true;
                Debug.Log("Nota " + noteIndexToUnlock + " desbloqueada!");

                if (isWendeergo == true)
                {
                    achievementTest.achievement8check();
                }

                // Guardar los cambios y actualizar la interfaz
                SaveNotesUnlocked();
                noteManager.UpdateNoteDisplay(); // Actualizar la visualización de la nota

                // Disabling the object prevents a second unlock on later entries.
                this.gameObject.SetActive(false);
            }

            // Runs for any player entry, including when the index check fails.
            monsterNoteObj.SetActive(true);
            monsterNoteTrigger.GetComponent<BoxCollider>().enabled = true;

            PlayerPrefs.SetInt("MonsterNoteSpawned", 1);  // 1 = Se generó la nota
            PlayerPrefs.Save(); // Guardar cambios
        }
    }

    // Guarda el estado de las notas desbloqueadas
    void SaveNotesUnlocked()
    {
        string savedNotesData = "";
        foreach (var note in noteManager.notesUnlocked)
        {
            savedNotesData += note ? "1" : "0"; // '1' si está desbloqueada, '0' si está bloqueada
        }
        PlayerPrefs.SetString(NotesUnlockedKey, savedNotesData);
        PlayerPrefs.Save();  // Guardar cambios en PlayerPrefs
    }

    // Carga el estado de las notas desbloqueadas desde PlayerPrefs
    void LoadNotesUnlocked()
    {
        string savedNotesData = PlayerPrefs.GetString(NotesUnlockedKey, new string('0', noteManager.notesUnlocked.Count));
        for (int i = 0; i < savedNotesData.Length && i < noteManager.notesUnlocked.Count; i++)
        {
            noteManager.notesUnlocked[i] = savedNotesData[i] == '1';  // Restaurar el estado de las notas
        }
        noteManager.UpdateNoteDisplay();  // Actualizar la vista
    }
}
