/// <summary>
/// The animals of the puzzle; values 0..2 are used, each indexes GameData.NumberOfAnimalParts.
/// </summary>
public enum PuzzleAnimalType : byte
{
    PuzzleMamut = 0
};
