/*
 * Types an objective string into its Text one character every 0.04 seconds, then has
 * ObjectiveManager show the OK button and stops any AudioSource on the object.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Typer : MonoBehaviour
{
    private bool iswhite;
    private string words_;

    // Use this for initialization
    void Start()
    {

    }

    public IEnumerator WriteText(string words)
    {
        Text textbox = GetComponent<Text>();

        StringBuilder sb = new StringBuilder();
        foreach (char c in words)
        {
            sb.Append(c);
            textbox.text = sb.ToString();
            yield return new WaitForSeconds(0.04f);
            // Compares against words_, which showObjective sets first; for "Hi" the OK button
            // appears after the second wait, about 0.08 s. An empty string never reaches this
            // check.
            if (sb.Length == words_.Length)
            {
                ObjectiveManager.Instance.showObjectiveScreenOKButton();
                if (GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().Stop();
                }
            }
        }
    }

    public void showObjective(string words)
    {
        words_ = words;
        StartCoroutine(WriteText(words_));

    }
}
