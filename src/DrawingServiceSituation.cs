/*
 * Sets a sprite loaded from Resources on the Image of a given GameObject. Paths are built either
 * from an emotion, an image type and a number, or from a template name plus a gender suffix.
 * Emotion and situation pictures share the relative name from _GetSituationImageName and differ
 * only in their Emotions/ or Situations/ root.
 */
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;
using UnityEngine;
using System;
using Model;

public class DrawingServiceSituation
{
	
    public void DrawEmotion(Emotion.Type emotion, string imageType, int imageNumber, GameObject dstImageGameObject)
    {

		var image = dstImageGameObject.GetComponent<Image>();
		var imageName = _GetSituationImageName(emotion, imageType, imageNumber);
		// A missing resource leaves the sprite null and writes no log entry.
		image.sprite = Resources.Load<Sprite>("Emotions/" + imageName);
	}

	public void DrawSituation(Emotion.Type emotion, string imageType, int imageNumber, GameObject dstImageGameObject)
	{
		
		var image = dstImageGameObject.GetComponent<Image>();
		var imageName = _GetSituationImageName(emotion, imageType, imageNumber);
		image.sprite = Resources.Load<Sprite>("Situations/" + imageName);
        if (null == image.sprite)
        {
            Debug.Log("cannot load file:Situations/" + imageName );
        }
	}

    public void DrawSituationTemplateListItem(string imageName, string gender, GameObject dstImageGameObject)
    {
        Debug.Log("gender:" + gender);
        var imageNameWithGenderSuffix = "Situations/templates/" + imageName + "_" + gender;

        var image = dstImageGameObject.GetComponent<Image>();
        image.sprite = Resources.Load<Sprite>(imageNameWithGenderSuffix);
        if (null == image.sprite)
        {
            Debug.Log("Situation not found:" + imageName + "_" + gender);
        }
    }

    public void DrawSituationDetail(UISituationTemplateList.TemplateListItem templateItem, string gender, GameObject dstImageGameObject)
    {
        // Loads the same path as DrawSituationTemplateListItem, taking the name from
        // templateItem.Template.
        var spriteName = "Situations/templates/" + templateItem.Template + "_" + gender;
        dstImageGameObject.GetComponent<Image>().sprite =  Resources.Load<Sprite>(spriteName);
    }

    private string _GetSituationImageName(Emotion.Type emotion, string imageType, int imageNumber)
    {
        // The enum is written by its member name. Example: imageType "a", emotion member X and
        // number 2 give "a/X/2".
        return imageType + "/" + emotion + "/" + imageNumber;
    }

}
