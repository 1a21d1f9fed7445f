/*
 * Plays the ending credits. After 3 seconds it starts the attached AudioSource and shows one
 * credit line every 4 seconds, replacing the text each time. The endroller(string) overload writes
 * a sentence and advances index, so the coroutine's 13 calls walk through all 13 entries in order.
 * The music then fades in five one-second steps to silence, and after 3 more seconds lastMove is
 * activated.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class endingScipt : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI Text;

    [SerializeField] GameObject nextBtn;

    AudioSource sound;

    int index=0;
    public float talkingSpeed;

    /// <summary>
    /// The empty entries blank the screen after the tool credits and after the thank-you line. The
    /// entry count must match the 13 calls below, or index runs past the end.
    /// </summary>
    string[] sentences = { "制作  Sample Studio", "監督　Sample Studio", "脚本　Sample Studio","キャラ設計　Sample Studio", "アニメーション　Sample Studio", "プログラミング　Sample Studio", "校閲　TARO",
        "音源提供　\n\nFREE BGM DOVA-SYNDROME 様\n効果音ラボ　様\nG-Sound　様", "音楽　\n\n「眼前の恐怖」 曲：架空一郎 （カクウイチロウ）様\n「うしろからなにかが近づいてくる」 曲：見本次郎 （ミホンジロウ）様\n「見えない恐怖」 曲：sampletone（サンプルトーン）　様",
        "制作ツール　Unity\n　　　　　　MediBang Paint Pro\n　　　　　　Audacity",
        "","Thank you for playing.",""};


    public GameObject lastMove;


    void Start()
    {
        sound = gameObject.GetComponent<AudioSource>();
        StartCoroutine(endroller());
    }

    
    IEnumerator endroller()
    {
        yield return new WaitForSeconds(3f);
        sound.Play();
        // This call has a string argument, so it resolves to the void overload of endroller and
        // not to the coroutine of the same name.
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);
        yield return new WaitForSeconds(4);
        endroller(sentences[index]);

        // The fade sets fixed levels rather than scaling the current volume, so any starting
        // volume jumps straight to 0.4.
        sound.volume = 0.4f;
        yield return new WaitForSeconds(1);
        sound.volume = 0.3f;
        yield return new WaitForSeconds(1);
        sound.volume = 0.2f;
        yield return new WaitForSeconds(1);
        sound.volume = 0.1f;
        yield return new WaitForSeconds(1);
        sound.volume = 0.05f;
        yield return new WaitForSeconds(1);
        sound.volume = 0;

        yield return new WaitForSeconds(3);

        lastMove.SetActive(true);
    }

    void endroller(string sentence)
    {
        Text.text = "";
        Text.text = sentence;
        // index is advanced only here, so the calls in endroller() above are the only thing that
        // moves through the credits.
        index += 1;
    }

}
