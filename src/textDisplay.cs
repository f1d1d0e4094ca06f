using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Types the TextMeshPro text out one character at a time each time the object is enabled.
/// </summary>
public class textDisplay : MonoBehaviour
{
    public float letterDelay = 0.1f;
    public TextMeshProUGUI textMeshPro;
    private string fullText;

    void OnEnable()
    {
        // The text present at the first enable is the full text, so re-enabling mid-typing
        // replays the whole message.
        if (fullText == null) fullText = textMeshPro.text; // Save the full text

        textMeshPro.text = ""; // Reset the text component

        StartCoroutine(DisplayText());
    }

    System.Collections.IEnumerator DisplayText()
    {
        for (int i = 0; i < fullText.Length; i++)
        {
            // Check if the current character is a punctuation mark
            bool isPunctuation = fullText[i] == '.' || fullText[i] == '!' || fullText[i] == '?';

            // Check if the current character is the beginning of a rich text tag
            if (fullText[i] == '<')
            {
                // Rich text tags are appended whole so markup never shows half-written; a '<' with
                // no closing '>' is typed as a normal character.
                int tagEndIndex = fullText.IndexOf('>', i);
                if (tagEndIndex != -1)
                {
                    string tagText = fullText.Substring(i, tagEndIndex - i + 1);
                    textMeshPro.text += tagText; // Append the tag text all at once

                    i = tagEndIndex; // Move the loop index to the end of the tag
                    continue; // Skip the loop iteration since the tag text is already appended
                }
            }

            textMeshPro.text += fullText[i]; // Append the normal character

            // Additional pause for punctuation marks
            float delay = isPunctuation ? letterDelay * 12f : letterDelay;

            yield return new WaitForSeconds(delay);
        }
    }
}
