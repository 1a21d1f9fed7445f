/*
 * Checks the scenery triggers and the text search. The cap, dead-body box and deadman triggers are
 * entered in turn; the first two remove themselves, while the deadman sound plays only while the
 * player is inside. The search case fills the list and calls OnInputChanged directly, then reads
 * the copied entry or the error text.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

// Props, text search.
public class PropTests : World
{
    [Fact]
    public void CapFallsTheDeadManRisesAndItsSoundLoopsWhileInside()
    {
        Game(1);
        GameObject cap = Hidden("cap");
        CapScript capBox = Trigger<CapScript>(100, 10, "cap", cap);
        SpriteRenderer deadMan = Add<SpriteRenderer>("deadMan");
        deadMan.transform.position = new Vector3(300, -100);
        deadBoxScript box = Trigger<deadBoxScript>(300, 10, "gameManager", gm.gameObject, "deadMan", deadMan.gameObject, "sound", audio);
        Trigger<deadman>(500, 10);
        MoveTo(100);
        Assert.True(Playing("falldown") && cap.activeSelf);
        // The cap trigger is one-shot and is destroyed a frame after firing.
        Engine.Frame();
        Assert.False(capBox);

        MoveTo(300);
        Assert.True(Playing("roop"));
        // The dead-body box survives 0.5 s and is gone by 0.7 s, when the body has risen from -100
        // to 24.
        Engine.Run(0.5f);
        Assert.True(box);
        Engine.Run(0.2f);
        Assert.Equal(24, deadMan.transform.position.y);
        Assert.False(box);

        MoveTo(500);
        Assert.True(Playing("roop2"));
        MoveTo(0);
        Assert.False(Playing("roop2"));
    }

    [Fact]
    public void SearchCopiesTheMatchingEntryOrSaysError()
    {
        TMP_UiInputSearch search = Add<TMP_UiInputSearch>("search");
        search.inputField = Add<TMP_InputField>("input");
        search.outputField = Add<TextMeshProUGUI>("output");
        search.List = new List<TextMeshProUGUI> { Add<TextMeshProUGUI>("a"), Add<TextMeshProUGUI>("b") };
        search.List[0].text = "train";
        search.List[1].text = "door";
        // Input equal to an entry's text copies that text; input matching none writes Error.
        search.inputField.text = "door";
        search.OnInputChanged();
        Assert.Equal("door", search.outputField.text);
        search.inputField.text = "key";
        search.OnInputChanged();
        Assert.Equal("Error.", search.outputField.text);
    }
}
