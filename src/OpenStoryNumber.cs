using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class OpenStoryNumber : MonoBehaviour

{
    //Use this for choosing what stories MoreStories shows
    public void OpenStory(int x) //Story number
    {
        // LoadScene completes on a later frame, so the story number set on the next line is in
        // place before the new scene's objects start.
        SceneManager.LoadScene("ChapterSelection");
        GameConstants.currentStoryNumber = x;

    }


    public void OpenChapter()
    {
        // Chapter numbering starts at 1, so 0 or a negative value is treated as the first chapter.
        if (GameConstants.currentChapterNumber <= 0)
        {
            GameConstants.currentChapterNumber = 1;
            PlayerPrefs.Save();
        }

        Text txt = GetComponentInChildren<Text>();
        txt.text = "Opening\nChapter\n" + (GameConstants.currentChapterNumber);

        // The scene name is "Story" plus the number, for example "Story2". The chapter is read
        // from currentChapterNumber after loading.
        SceneManager.LoadScene("Story" + GameConstants.currentStoryNumber); //To get to story, first load story, then get chapter from currentChapterNumber
    }





    public void OpenChapterNumber (int x)
    {
        GameConstants.currentChapterNumber = x;
        SceneManager.LoadScene("Story" + GameConstants.currentStoryNumber);

    }

    public void EndSceneCollectReward()
    {
        // Moves on to the next chapter. There is no upper bound here.
        GameConstants.currentChapterNumber++;
        PlayerPrefs.Save();
        SceneManager.LoadScene("ChapterSelection");

    }
  

}
