// Stand-in for the maker's framework, LorroMex.GameHelper.Config: a game's definition as
// Pfadfinder fills it.
using System;
using System.Collections.Generic;

namespace LorroMex.GameHelper.Config
{
    public enum EsKognitiveLeistungen
    {
        RoutinePlanung,
        WhFlexibilitaet,
        Merkfaehigkeit,
        Konzentration,
        SensomotorischeGeschwindigkeit
    }

    public class FmGameVariation
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// How a stored result value is shown: Index is its place in the stored values.
    /// </summary>
    public class FmResultDescription
    {
        public string Name { get; set; }
        public string FormatString { get; set; }
        public int Index { get; set; }
        public int NumDigits { get; set; }
        public bool ShowInAggregation { get; set; }
        public bool ShowInStatistik { get; set; }
        public bool ShowZeroValues { get; set; }
    }

    public class CsGameDefinition
    {
        private readonly List<FmGameVariation> variations = new List<FmGameVariation>();

        public string DisplayName { get; set; }
        public string DisplayNameMainMenu { get; set; }
        public int Id { get; set; }
        public string AssemblyName { get; set; }
        public string ConfigClassName { get; set; }
        public string ConfigControlClassName { get; set; }
        public string FileSystemBaseName { get; set; }
        public string GameClassName { get; set; }
        public bool ComputeMaxValue { get; set; }
        public bool HasConfiguration { get; set; }
        public bool ShowHighScore { get; set; }
        public bool ShowSuccessRate { get; set; }
        public bool PlayLevelChangeFeedback { get; set; }
        public bool UseOnlySuccessfulEntriesForStatistic { get; set; }
        public bool MayAllVariationsBeShownTogether { get; set; }
        public Type GameConfigType { get; set; }
        public Type GameControllerType { get; set; }
        public List<FmResultDescription> ResultsDescriptions { get; set; }
        public List<EsKognitiveLeistungen> KognitiveLeistungen { get; set; }
        public List<FmGameVariation> Variations { get { return variations; } }
    }
}
