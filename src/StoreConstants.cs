/*
 * Static store values saved on the device: coin and move balances go through P31Prefs and raise
 * events, while pack sizes and reward amounts use PlayerPrefs with built-in defaults. Every setter
 * calls PlayerPrefs.Save straight after writing. Although it derives from MonoBehaviour, all of
 * its members are static.
 */
using UnityEngine;
using Soomla.Store;

public class StoreConstants : MonoBehaviour
{
    public delegate void CoinsUpdate(); 
    /// <summary>
    /// Raised by the totalCoins setter after the write, so subscribers reading totalCoins see the
    /// new value.
    /// </summary>
    public static event CoinsUpdate OnCoinsUpdated;

    public static int totalCoins
    {
        get
        {
            // Returns 0 when nothing has been stored yet.
            return Prime31.P31Prefs.getInt("totalCoins", 0);
        }

        set
        {
            Debug.Log("Set total coins: " + value);
            Prime31.P31Prefs.setInt("totalCoins", value);

            if(OnCoinsUpdated != null)
            {
                OnCoinsUpdated();
            }
            // Saving happens after the event, so handlers run before the flush.
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Unlike totalCoins, this and boughtCoins raise no event when set.
    /// </summary>
    public static int earnedCoins
    {
        get
        {
            return Prime31.P31Prefs.getInt("earnedCoins", 0);
        }

        set
        {
            Prime31.P31Prefs.setInt("earnedCoins", value);
            PlayerPrefs.Save();
        }
    }

    public static int boughtCoins
    {
        get
        {
            return Prime31.P31Prefs.getInt("boughtCoins", 0);
        }

        set
        {
            Prime31.P31Prefs.setInt("boughtCoins", value);
            PlayerPrefs.Save();
        }
    }


    public delegate void MovesUpdate();
    public static event MovesUpdate OnMovesUpdated;

    public delegate void MovesTimerStart();
    /// <summary>
    /// Raised by the totalMoves setter on every set to zero or below, including repeated sets.
    /// Setting 0 twice fires it twice.
    /// </summary>
    public static event MovesTimerStart OnMovesFinished;

    public static int totalMoves
    {
        get
        {
            return Prime31.P31Prefs.getInt("totalMoves", 0);
        }

        set
        {
            Debug.Log("Set total moves: " + value);
            Prime31.P31Prefs.setInt("totalMoves", value);

            if (OnMovesUpdated != null)
            {
                OnMovesUpdated();
            }

            // The value is not clamped, so a negative count is stored as it is and still raises
            // this event.
            if (value <= 0)
            {
                Debug.Log("MOVES FINISHED");

                if (OnMovesFinished != null)
                {
                    OnMovesFinished();
                }
            }
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Each getter returns its default until a value is stored, for example CoinPack_2 gives 1500
    /// and MovePack_3 gives 150.
    /// </summary>
    public static int CoinPack_Free
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_Free", 25);
        }

        set
        {
            PlayerPrefs.SetInt("CoinPack_Free", value);
            PlayerPrefs.Save();
        }
    }


    public static int CoinPack_1
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_1", 500);
        }

        set
        {
            PlayerPrefs.SetInt("CoinPack_1", value);
            PlayerPrefs.Save();
        }
    }

    public static int CoinPack_2
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_2", 1500);
        }

        set
        {
            PlayerPrefs.SetInt("CoinPack_2", value);
            PlayerPrefs.Save();
        }
    }

    public static int CoinPack_3
    {
        get
        {
            return PlayerPrefs.GetInt("CoinPack_3", 3500);
        }

        set
        {
            PlayerPrefs.SetInt("CoinPack_3", value);
            PlayerPrefs.Save();
        }
    }

    public static int MovePack_Free
    {
        get
        {
            return PlayerPrefs.GetInt("MovePack_Free", 4);
        }

        set
        {
            PlayerPrefs.SetInt("MovePack_Free", value);
            PlayerPrefs.Save();
        }
    }


    public static int MovePack_1
    {
        get
        {
            return PlayerPrefs.GetInt("MovePack_1", 25);
        }

        set
        {
            PlayerPrefs.SetInt("MovePack_1", value);
            PlayerPrefs.Save();
        }
    }

    public static int MovePack_2
    {
        get
        {
            return PlayerPrefs.GetInt("MovePack_2", 75);
        }

        set
        {
            PlayerPrefs.SetInt("MovePack_2", value);
            PlayerPrefs.Save();
        }
    }

    public static int MovePack_3
    {
        get
        {
            return PlayerPrefs.GetInt("MovePack_3", 150);
        }

        set
        {
            PlayerPrefs.SetInt("MovePack_3", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Defaults to 4 moves, and Rewarded_Coins defaults to 25 coins.
    /// </summary>
    public static int Rewarded_Moves
    {
        get
        {
            return PlayerPrefs.GetInt("Rewarded_Moves", 4);
        }

        set
        {
            PlayerPrefs.SetInt("Rewarded_Moves", value);
            PlayerPrefs.Save();
        }
    }

    public static int Rewarded_Coins
    {
        get
        {
            return PlayerPrefs.GetInt("Rewarded_Coins", 25);
        }

        set
        {
            PlayerPrefs.SetInt("Rewarded_Coins", value);
            PlayerPrefs.Save();
        }
    }
}
