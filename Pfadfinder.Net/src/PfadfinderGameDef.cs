/*
 * Describes the game to the hosting framework: display names, a numeric id, the assembly and class
 * names used to find configuration and controller, feature flags, five result columns, the
 * cognitive skills trained and three variations. Everything is set once in the constructor, and
 * the localized names are read at construction time.
 */
using System;
using System.Collections.Generic;
using LorroMex.GameHelper;
using LorroMex.GameHelper.Config;

namespace LorroMex
{
  public class PfadfinderGameDef : CsGameDefinition
  {
    public PfadfinderGameDef()
    {
      DisplayName = LocPfadfinder.Translated.AppName;
      DisplayNameMainMenu = LocPfadfinder.Translated.MenuEntry;

      Id = 201;


      //Festlegung der zentralen FunktionsNamen
      AssemblyName = "Pfadfinder.Net.dll";
      // These strings must match the namespace-qualified class names; GameConfig lives in
      // LorroMex, so moving or renaming it also means changing this value and GameConfigType
      // below.
      ConfigClassName = "LorroMex.GameConfig";
      ConfigControlClassName = "LorroMex.GameConfigControl";
      FileSystemBaseName = "Pfadfinder";
      GameClassName = "LorroMex.GameController";

      //Allgemeine Angaben
      ComputeMaxValue = false;
      HasConfiguration = true;
      ShowHighScore = true;
      ShowSuccessRate = true;
      PlayLevelChangeFeedback = true;
      UseOnlySuccessfulEntriesForStatistic = false;
      MayAllVariationsBeShownTogether = false;

      //Types die aus den String Klassennamen ermittelt werden
      GameConfigType = typeof(GameConfig);
      GameControllerType = typeof(GameController);
      // Indices 0 to 4 are points, errors, learning duration, solving duration and solved tasks;
      // NumDigits is 0 for the counts and 1 for the two durations.
      ResultsDescriptions = new List<FmResultDescription> ();
      // Like every column here, points are shown in aggregation and statistics, zero values
      // included.
      ResultsDescriptions.Add (new FmResultDescription {
					Name = LocCommonGame.Translated.GameDefPointTitle,  //Fortschritte
					FormatString =  LocCommonGame.Translated.GameDefPointFormatstring,	//{0}%"
					Index = 0,
					NumDigits= 0,
					ShowInAggregation = true,
					ShowInStatistik = true,
					ShowZeroValues = true,
			});
      ResultsDescriptions.Add (new FmResultDescription {
					Name =  LocCommonGame.Translated.GameDefNumErrorTitle,   //Anzahl Fehler
					FormatString = LocCommonGame.Translated.GameDefNumErrorFormatstring,  //{0}
					Index = 1,
					NumDigits= 0,
					ShowInAggregation = true,
					ShowInStatistik = true,
					ShowZeroValues = true,
			});
      ResultsDescriptions.Add (new FmResultDescription {
					Name = LocCommonGame.Translated.GameDefLearningDurationTitle,  //Lernzeit
					FormatString =  LocCommonGame.Translated.GameDefLearningDurationFormatstring,	//{0} Sekunden
					Index = 2,
					NumDigits= 1,
					ShowInAggregation = true,
					ShowInStatistik = true,
					ShowZeroValues = true,
			});
      ResultsDescriptions.Add (new FmResultDescription {
					Name = LocCommonGame.Translated.GameDefSolvingDurationTitle,  //Lösungszeit
					FormatString =  LocCommonGame.Translated.GameDefSolvingDurationFormatstring,	//{0} Sekunden
					Index = 3,
					NumDigits= 1,
					ShowInAggregation = true,
					ShowInStatistik = true,
					ShowZeroValues = true,
			});
      ResultsDescriptions.Add (new FmResultDescription {
					Name = LocCommonGame.Translated.GameDefNumSolvedTasksTitle,  //Anzahl gelöster Aufgaben
					FormatString =  LocCommonGame.Translated.GameDefNumSolvedTasksFormatstring,	//{0} 
					Index = 4,
					NumDigits= 0,
					ShowInAggregation = true,
					ShowInStatistik = true,
					ShowZeroValues = true,
			});

      // Five cognitive skills are listed for this game.
      KognitiveLeistungen = new List<EsKognitiveLeistungen>();
      KognitiveLeistungen.Add(EsKognitiveLeistungen.RoutinePlanung);
      KognitiveLeistungen.Add(EsKognitiveLeistungen.WhFlexibilitaet);		
      KognitiveLeistungen.Add(EsKognitiveLeistungen.Merkfaehigkeit);		
		  KognitiveLeistungen.Add(EsKognitiveLeistungen.Konzentration);
		  KognitiveLeistungen.Add(EsKognitiveLeistungen.SensomotorischeGeschwindigkeit);
      
      // Three variations with ids 0, 1 and 2: single task, time limit and several tasks.
      // GameConfig.Init sets VariationNumber to 1, the same number as the time-limit id here.
      FmGameVariation pfadFinderTestVariation = new FmGameVariation();
      FmGameVariation pfadFinderZeitLimitVariation = new FmGameVariation();
      FmGameVariation pfadFinderMehrereAufgabenVariation = new FmGameVariation();
      pfadFinderTestVariation.Id = 0;
		  //Einzelaufgabe
      pfadFinderTestVariation.Name = LocPfadfinder.Translated.SingleTaskTitle;
      pfadFinderTestVariation.Description= LocPfadfinder.Translated.SingleTaskDescription;
      pfadFinderZeitLimitVariation.Id = 1;
		  //		Zeitlimit
      pfadFinderZeitLimitVariation.Name = LocPfadfinder.Translated.TimeLimitTitle;
      pfadFinderZeitLimitVariation.Description= LocPfadfinder.Translated.TimeLimitDescription;
      pfadFinderMehrereAufgabenVariation.Id= 2;
		  //		Mehrere Aufgaben
		  pfadFinderMehrereAufgabenVariation.Name = LocPfadfinder.Translated.NumTasksTitle;
      pfadFinderMehrereAufgabenVariation.Description = LocPfadfinder.Translated.NumTasksDescription;
      // The variations are added in id order 0, 1, 2.
      Variations.Add(pfadFinderTestVariation);
      Variations.Add(pfadFinderZeitLimitVariation);
      Variations.Add(pfadFinderMehrereAufgabenVariation);
    }
  }
}
