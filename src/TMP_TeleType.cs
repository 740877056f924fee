using BattleTech.UI.TMProWrapper;
using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// This is a typewriter effect.
/// </summary>

[RequireComponent(typeof(LocalizableText))]
public class TMP_TeleType : MonoBehaviour
{

    private LocalizableText m_textMeshPro;

    // Use this for initialization
    IEnumerator Start()
    {

        m_textMeshPro = gameObject.GetComponent<LocalizableText>() ?? gameObject.AddComponent<LocalizableText>();

        // Read once here, so later text changes keep the old count.
        m_textMeshPro.ForceMeshUpdate();
        int totalVisibleCharacters = m_textMeshPro.textInfo.characterCount; // Get # of Visible Character in text object
        int counter = 0;

        while (true)
        {
            // With N characters, the count cycles 0..N. For N=3 it shows 0, 1, 2, 3 characters,
            // then repeats. Each step takes 0.05 s, with an extra 1 s hold at full text.
            int visibleCount = counter % (totalVisibleCharacters + 1);

            m_textMeshPro.maxVisibleCharacters = visibleCount;   // How many characters should TextMeshPro display?

            if (visibleCount >= totalVisibleCharacters)  // Once the last character has been revealed, wait 1.0 second and start over.
            {
                yield return new WaitForSeconds(1.0f);

            }
            counter += 1;

            yield return new WaitForSeconds(0.05f);
        }
    }
}
