/*
 * Holds the three line sets the panel dialogues read. A has inline defaults, and B and C take
 * their lines only from serialized inspector values.
 */
using UnityEngine;

public class panelTextScript : MonoBehaviour
{

    public string[] A = new string[] { "難しそうな操作。", "とりあえず外との連絡だ", "無線を使った。", 
        "もしもし！誰かいますか！", "雑音しかない。", "どうなってるんだ...", "他の操作には鍵が必要だそうだ。" };

    public string[] B;

    public string[] C;

}
