/*
 * Static event hub for game statistics: each method raises its event and does nothing when no
 * handler is subscribed.
 */
using System;

public static class GameStatisticsEvents
{
    public static event Action OnClientsServed;
    public static void ClientsServed() => OnClientsServed?.Invoke();

    public static event Action OnFinishWorkday;
    public static void FinishWorkDay() => OnFinishWorkday?.Invoke();

    public static event Action<int> OnXpGained;
    public static void XpGained(int xp) => OnXpGained?.Invoke(xp);
}
