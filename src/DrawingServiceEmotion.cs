/*
 * Loads emotion pictures from Resources into UI Images in two ways: one body-part sprite per child
 * Image whose name ends in "-layer", or one random whole picture per emotion. _GetEmotionImageName
 * builds body-part sprite names from gender, emotion, body part and an index. That index comes
 * from the stored bodyParts values, from an item's position in a scroll view, or from a random
 * draw. Whole pictures use the two static tables, filled once by the static constructor, which map
 * each emotion key to the file numbers available under Emotions/cartoons or Emotions/photos. An
 * emotion key missing from a table throws on lookup.
 */
using UnityEngine.UI;
using DanielLochner.Assets.SimpleScrollSnap;
using System.Collections.Generic;
using UnityEngine;
using System;

public class DrawingServiceEmotion
{

    /// <summary>
    /// Maps each emotion key to the numbered cartoon files that exist for it; only
    /// DrawEmotionCartoon reads it.
    /// </summary>
    private static Dictionary<string, int[]> _emotionCartoonIndexes;
    /// <summary>
    /// The same mapping for photos; only DrawEmotionPhoto reads it.
    /// </summary>
    private static Dictionary<string, int[]> _emotionPhotoIndexes;

    /// <summary>
    /// Runs once before the class is first used; the inner blocks only scope the temporary
    /// dictionaries.
    /// </summary>
    static DrawingServiceEmotion()
    {
        {
            var emotionCartoonIndexeslocal = new Dictionary<string, int[]>();
            emotionCartoonIndexeslocal.Add("nahnevany", new int[] { 4, 5, 11, 12, 14, 15 });
            emotionCartoonIndexeslocal.Add("prekvapeny", new int[] { 1, 2, 3, 5, 6, 8, 9, 11, 12, 13, 14 });
            emotionCartoonIndexeslocal.Add("smutny", new int[] { 1, 5, 6, 7, 8, 9 });
            emotionCartoonIndexeslocal.Add("spokojny", new int[] { 10, 11, 12, 13, 14, 15, 16 });
            emotionCartoonIndexeslocal.Add("vesely", new int[] { 2, 5, 9, 11, 12, 13, 14 });
            emotionCartoonIndexeslocal.Add("vystraseny", new int[] { 2, 4, 5, 7, 8, 9, 11, 12, 14 });

            _emotionCartoonIndexes = emotionCartoonIndexeslocal;
        }

        {
            var emotionPhotoIndexeslocal = new Dictionary<string, int[]>();

            emotionPhotoIndexeslocal.Add("nahnevany", new int[] { 1, 5, 6, 9, 10, 12, 13, 20 });
            emotionPhotoIndexeslocal.Add("prekvapeny", new int[] { 2, 4, 6, 11, 12, 14, 16, 17, 19 });
            emotionPhotoIndexeslocal.Add("smutny", new int[] { 1, 7, 14 });
            emotionPhotoIndexeslocal.Add("spokojny", new int[] { 1, 3, 4, 5, 6, 9, 16, 17 });
            emotionPhotoIndexeslocal.Add("vesely", new int[] { 3, 6, 8, 16, 17, 18 });
            emotionPhotoIndexeslocal.Add("vystraseny", new int[] { 3, 8, 18, 21, 22, 23, 24 });

            _emotionPhotoIndexes = emotionPhotoIndexeslocal;
        }
    }

    /// <summary>
    /// Draws body part layers from their stored indexes, fills the items of their scroll views and sets each scroll snap to the stored index.
    /// </summary>
    /// <param name="emotion">Emotion.</param>
    /// <param name="bodyParts">Body parts, get their values from EmotionDataManager.</param>
    /// <param name="gender">Gender.</param>
    /// <param name="parentObject">Parent object.</param>
    /// <param name="coroutineObject">Coroutine object.</param>
    public void DrawEditEmotion(String emotion, Dictionary<string, int> bodyParts, string gender, GameObject parentObject, MonoBehaviour coroutineObject)
    {
        // GetComponentsInChildren skips inactive objects by default and includes parentObject
        // itself if it has an Image.
        var images = parentObject.GetComponentsInChildren<Image>();
        foreach (var image in images)
        {
            if (image.gameObject.name.EndsWith("-layer"))
            {
                // Replace strips every "-layer" in the name, and bodyParts must hold a key for
                // every such object or the indexer throws. Example: "eyes-layer" with value 2,
                // gender "f" and emotion "e" loads Emotions/f_e_eyes_2.
                var bodyPart = image.gameObject.name.Replace("-layer", "");
                var imageName = _GetEmotionImageName( emotion, bodyPart, gender  , bodyParts[bodyPart], false);
                _DrawBodyPart(imageName, image);
            }
            
        }

        //scroll snap to stored value
        foreach (var keyVal in bodyParts)
        {
            // Transform.Find with a plain name searches only direct children.
            var child = parentObject.transform.Find(keyVal.Key + "-layer");
            if (child != null)
            {
                var scrollView = child.Find("ScrollView");
                if (scrollView != null)
                {
                    // Content items are filled by position, so item i shows index i and the stored
                    // index also names the panel that shows the stored choice.
                    var content = scrollView.Find("Viewport").Find("Content");
					for (int i = 0; i < content.childCount; i++) {
						var emotionItem = content.GetChild(i);

                        var imageName = _GetEmotionImageName(emotion, keyVal.Key, gender, i, false);
                        var imageComponent = emotionItem.GetComponentInChildren<Image>();
                        _DrawBodyPart(imageName, imageComponent);

                        Debug.Log(imageName + " " + (imageComponent.sprite != null).ToString());
					}


					// The scroll snap starts on the panel at the stored index, which the loop
					// above drew with that same index.
					scrollView.GetComponent<SimpleScrollSnap>().startingPanel = bodyParts[keyVal.Key];
                }

            }

        }



    }

    public void DrawMyBasicEmotion(String emotion, Dictionary<string, int> bodyParts, string gender, GameObject parentObject, bool mediumVariant)
    {
        var images = parentObject.GetComponentsInChildren<Image>();
        foreach (var image in images)
        {
            if (image.gameObject.name.EndsWith("-layer"))
            {
                var bodyPart = image.gameObject.name.Replace("-layer", "");
                // Works like the first pass of DrawEditEmotion, with the optional "_m" suffix; no
                // scroll views are touched.
                var imageName = _GetEmotionImageName(emotion, bodyPart, gender, bodyParts[bodyPart], mediumVariant);
                _DrawBodyPart(imageName, image);
            }

        }
    }

    public void DrawBasicEmotion(String emotion, Dictionary<string, int> bodyParts, string gender, GameObject parentObject, bool mediumVariant)
    {

        var images = parentObject.GetComponentsInChildren<Image>();
        // Reseeds Unity's global random state from the current millisecond (0 to 999), which also
        // affects every other user of UnityEngine.Random.
        UnityEngine.Random.InitState(System.DateTime.UtcNow.Millisecond);
        var index = 0;

        foreach (var image in images)
        {
            if (image.gameObject.name.EndsWith("-layer"))
            {
                // The integer Range excludes its upper bound, so each layer independently picks an
                // index from 0 to 4.
                index = UnityEngine.Random.Range(0, 5);
                var bodyPart = image.gameObject.name.Replace("-layer", "");
                var imageName = _GetEmotionImageName(emotion, bodyPart, gender, index, mediumVariant);
                _DrawBodyPart(imageName, image);
            }

        }
    }

    public void DrawEmotionCartoon(string emotion, GameObject mainObject)
    {
        // Example: "smutny" has six numbers, so Range(0, 6) gives an index from 0 to 5; index 2
        // picks 6 and loads Emotions/cartoons/smutny/6.
        var emotionCartoonIndexesLocal = _emotionCartoonIndexes[emotion];
        var count = emotionCartoonIndexesLocal.Length;
        UnityEngine.Random.InitState(System.DateTime.UtcNow.Millisecond);
        var realIndex = UnityEngine.Random.Range(0, count);

        var image = mainObject.transform.Find("EmotionImage");
		// Existing children are hidden, not destroyed, and the picture is shown by an Image added
		// to EmotionImage itself.
		for (int i = 0; i < image.childCount; i++) {
			image.GetChild(i).gameObject.SetActive(false);
		}

		var imageComponent = image.gameObject.AddComponent<Image>();
		imageComponent.sprite = Resources.Load<Sprite>("Emotions/cartoons/" + emotion + "/" + _emotionCartoonIndexes[emotion][realIndex]);
	} 

    public void DrawEmotionPhoto(string emotion, GameObject mainObject )
    {
        // Uses the same random selection as DrawEmotionCartoon, drawn from the photo table and
        // folder.
        var emotionPhotoIndexesLocal = _emotionPhotoIndexes[emotion];
        var count = emotionPhotoIndexesLocal.Length;
        UnityEngine.Random.InitState(System.DateTime.UtcNow.Millisecond);
        var realIndex = UnityEngine.Random.Range(0, count);

        var image = mainObject.transform.Find("EmotionImage");
		for (int i = 0; i < image.childCount; i++) {
			image.GetChild(i).gameObject.SetActive(false);
		}

		var imageComponent = image.gameObject.AddComponent<Image>();

		imageComponent.sprite = Resources.Load<Sprite>("Emotions/photos/" + emotion + "/" + _emotionPhotoIndexes[emotion][realIndex]);
    }

    private void _DrawBodyPart(string imageName, Image bodyPartImageObject)
    {
        // Resources.Load returns null for a missing name, which leaves the Image without a sprite.
        bodyPartImageObject.sprite = Resources.Load<Sprite>("Emotions/" + imageName);
    }

    private static string _GetEmotionImageName(string emotion, string bodyPart, string gender, int emotionIndex, bool mediumVariant)
    {
        // Example: gender "f", emotion "e", body part "eyes", index 3 and mediumVariant true give
        // "f_e_eyes_3_m".
        var imageName = gender + "_" + emotion + "_" + bodyPart + "_" + emotionIndex;

        if (mediumVariant)
        {
            imageName += "_m";
        }

        return imageName;
    }

}
