// Stand-in for the in-app billing on the ads_obj object: no store is reached, and every purchase answers unpaid.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    GameObject callback_gameobject;

    void get_callback_gameobject(GameObject callback)
    {
        callback_gameobject = callback;
    }

    void buy_cash_pack_1() { refuse("cash_pack_1"); }
    void buy_cash_pack_2() { refuse("cash_pack_2"); }
    void buy_cash_pack_3() { refuse("cash_pack_3"); }
    void buy_cash_pack_4() { refuse("cash_pack_4"); }
    void buy_cash_pack_5() { refuse("cash_pack_5"); }
    void buy_remove_ads() { refuse("remove_ads"); }

    // Unpaid: nothing is handed back, so no coins or flags change.
    void refuse(string product)
    {
        Debug.Log("Purchaser: " + product + " refused, unpaid" + (callback_gameobject ? " (asked by " + callback_gameobject.name + ")" : ""));
    }
}
