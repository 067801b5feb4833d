/*
 * Spends the player's in-game money, saved under the ES2 key money (0 when absent).
 */
public static class MoneyManager
{
    /// <summary>
    /// Saves what is left and returns true when the money covers the price; else changes nothing.
    /// </summary>
    public static bool UseMoney(int price)
    {
        int money = ES2.Exists("money") ? ES2.Load<int>("money") : 0;
        if (money < price)
        {
            return false;
        }
        ES2.Save(money - price, "money");
        return true;
    }
}
