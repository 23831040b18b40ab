/// <summary>
/// The hard coins savings (piggy bank), switched on or off by the remote settings.
/// </summary>
public class HardCoinsSavingsController
{
    private static bool savingsActive;

    public static void SetSavingsState(bool _active)
    {
        savingsActive = _active;
    }
}
