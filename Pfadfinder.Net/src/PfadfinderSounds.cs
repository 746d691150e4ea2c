/*
 * Sound names for a correct click, a wrong click and the ready signal.
 */
namespace LorroMex
{
  public class PfadfinderSounds
  {
    public const string CorrectClick = "ok";
    public const string WrongClick = "ErrorBuzz";
    public const string Ready = "Fertig";
  }
}
