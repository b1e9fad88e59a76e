/*
 * MonoBehaviour with two public methods: one opens a given URL through Application.OpenURL, the
 * other loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class goToLink : MonoBehaviour
{
    public goToLink()
    {
    }

    public void Link(string url)
    {
        Application.OpenURL(url);
    }

    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }
}
