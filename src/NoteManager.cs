using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Shows one note at a time; currentNoteIndex is 1-based while notesUnlocked and noteObjects are
/// 0-based.
/// </summary>
public class NoteManager : MonoBehaviour
{
    public List<GameObject> noteObjects; // Todas las notas del juego
    /// <summary>
    /// Must have at least one entry and the same count as noteObjects, since index 0 and
    /// currentNoteIndex - 1 are read directly.
    /// </summary>
    public List<bool> notesUnlocked; // Notas desbloqueadas
    public Button nextButton;
    public Button previousButton;
    public int currentNoteIndex = 1; // La primera nota se muestra por defecto
    private const string NotesUnlockedKey = "NotesUnlocked"; // Clave para PlayerPrefs
    public AudioSource turnPageSound;
    public AudioClip turnPageSFX;

    public GameObject midButton;


    void Start()
    {
        nextButton.onClick.AddListener(NextNote);
        previousButton.onClick.AddListener(PreviousNote);

        UpdateNoteDisplay();
    }

    void OnEnable()
    {
        LoadNotesUnlocked(); // Cargar estado guardado de las notas
    }

    void LoadNotesUnlocked()
    {
        // Leer datos guardados en PlayerPrefs
        string savedUnlockedStatus = PlayerPrefs.GetString(NotesUnlockedKey, new string('0', notesUnlocked.Count));

        // A saved string shorter or longer than the list is read only up to the shorter of the
        // two, leaving extra flags unchanged.
        for (int i = 0; i < savedUnlockedStatus.Length && i < notesUnlocked.Count; i++)
        {
            notesUnlocked[i] = savedUnlockedStatus[i] == '1'; // '1' = desbloqueada, '0' = bloqueada
        }

        // Si la primera nota no está desbloqueada, desbloquearla
        if (!notesUnlocked[0])
        {
            notesUnlocked[0] = true; // Desbloquear la primera nota
            currentNoteIndex = 1; // Asegurarse de que la primera esté activa

            SaveNotesUnlocked(); // Guardar el cambio
        }

        UpdateNoteDisplay(); // Actualizar la vista
    }


    void SaveNotesUnlocked()
    {
        string unlockedStatus = "";
        foreach (var unlocked in notesUnlocked)
        {
            unlockedStatus += unlocked ? "1" : "0";
        }
        PlayerPrefs.SetString(NotesUnlockedKey, unlockedStatus);
        PlayerPrefs.Save();
    }

    void NextNote()
    {
        int nextIndex = currentNoteIndex;

        // Avanzar hasta encontrar una nota desbloqueada o llegar al final
        do
        {
            nextIndex++;
            // nextIndex is 1-based, so it may equal Count but not exceed it.
            if (nextIndex > notesUnlocked.Count)
            {
                // No hay más notas desbloqueadas
                nextIndex = currentNoteIndex; // Mantener la actual
                break;
            }
        } while (!notesUnlocked[nextIndex - 1]);

        if (nextIndex != currentNoteIndex)
        {
            currentNoteIndex = nextIndex;
            UpdateNoteDisplay();
        }
    }

    void PreviousNote()
    {
        int prevIndex = currentNoteIndex;

        // Retroceder hasta encontrar una nota desbloqueada o llegar al inicio
        do
        {
            prevIndex--;
            // Stops below 1 since 1 is the first note.
            if (prevIndex < 1)
            {
                // No hay más notas desbloqueadas
                prevIndex = currentNoteIndex; // Mantener la actual
                break;
            }
        } while (!notesUnlocked[prevIndex - 1]);

        if (prevIndex != currentNoteIndex)
        {
            currentNoteIndex = prevIndex;
            UpdateNoteDisplay();
        }
    }

    public void UpdateNoteDisplay()
    {
        // Desactivar todas las notas
        foreach (var note in noteObjects)
        {
            note.SetActive(false);
        }

        // Activar la nota actual
        noteObjects[currentNoteIndex - 1].SetActive(true);

        // Determinar si se puede navegar hacia siguiente o anterior
        nextButton.interactable = CanGoToNextNote();
        previousButton.interactable = CanGoToPreviousNote();

        // Cambiar la selección en el EventSystem si alguno de los botones no es seleccionable
        if (!nextButton.interactable)
        {
            EventSystem.current.SetSelectedGameObject(midButton);
        }
        else if (!previousButton.interactable)
        {
            EventSystem.current.SetSelectedGameObject(midButton);
        }
    }


    bool CanGoToNextNote()
    {
        // Starting at currentNoteIndex checks the 0-based entries after the current note.
        for (int i = currentNoteIndex; i < notesUnlocked.Count; i++)
        {
            if (notesUnlocked[i])
                return true;
        }
        return false;
    }

    bool CanGoToPreviousNote()
    {
        // currentNoteIndex - 2 is the 0-based slot of the note just before the current one.
        for (int i = currentNoteIndex - 2; i >= 0; i--)
        {
            if (notesUnlocked[i])
                return true;
        }
        return false;
    }

    public void PlayTurnNote()
    {
        turnPageSound.pitch = Random.Range(.7f, 1.2f);
        turnPageSound.PlayOneShot(turnPageSFX);
    }
}
