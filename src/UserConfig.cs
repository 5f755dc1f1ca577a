/*
 * Defines the shape that LoadUserConfigurationOffline parses config.json into, so field names must
 * match what App serializes. Fields absent from the JSON keep 0 or null, except
 * EmotionsGameLotoMaxLevelError, which keeps 3. The loader turns zero levels into 1 and zero max
 * levels into -1.
 */
using Model.Emotion;
using Model.Situation;
using Model.Symbol;
using System;
using UnityEngine;

[Serializable]
public class UserConfig
{
   public Language Language;

   public Category[] Categories;

   public BaseSymbol[] Symbols;

   public SequenceModel[] Sequences;

   public TaskModel[] Tasks;

   public Model.Emotion.Basic[] Emotions;
   public bool IsAudioMute;

   public string Version;

   public int EmotionsGameLevel;
   public int EmotionsGameLotoLevel;
   public int EmotionsGamePexesoLevel;
   public int EmotionsGameOneInRowLevel;
   public int EmotionsGameLotoMaxLevel;
   public int EmotionsGameLotoMaxLevelError = 3;
   public int EmotionsGamePexesoMaxLevel;
   public int SituationsGameOneInRowLevel;

   public string Gender;
   public Model.Emotion.Type[] ActiveEmotions;
   public string[] ActiveSituations;
   public string[] OrderedSituations;
   public SituationEmotion[] SituationsEmotion;
}
