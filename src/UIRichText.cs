/*
 * Renders text with clickable green time stamps and embedded <gh .../> tags (links, URLs, images)
 * by laying UI overlays over a UIText. Setting text stores the raw string, and Refresh splits it
 * into RichContent pieces, rebuilds the displayed string from their ShowText and destroys old
 * overlays. On the first Update while active after a refresh, a coroutine waits for the text
 * layout, maps each non-plain piece to character positions and clones maskModel as button overlays
 * that forward clicks to uiMod. Images get a sprite over transparent placeholder dots. When done,
 * the preferred height is reported to uiMod.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Events;

using System.Text.RegularExpressions;

using System;

using UnityEngine.UI;

using System.Text;



public class UIRichText : UIText

{



    public UIMod uiMod;



    /// <summary>
    /// Passed as the second item of the layout-finished event sent to uiMod.
    /// </summary>
    public int controlID;



    public override string text

    {

        get

        {

            return base.text;

        }

        // The raw markup is kept in mOriginText while base.text receives the processed string, so
        // the getter returns the processed form rather than the value that was set.
        set

        {

            mOriginText = value;

            Refresh();

        }

    }



    /// <summary>
    /// Returns the live list, which each Refresh replaces, so a held reference goes stale after the
    /// text changes.
    /// </summary>
    public List<RichContent> Contents

    {

        get

        {

            return mContents;

        }

    }



    /// <summary>
    /// Cloned for every overlay; it must carry a Button, and an Image for image pieces, because the
    /// clone's components are fetched and used directly.
    /// </summary>
    public GameObject maskModel;



    string mOriginText = string.Empty;

    List<RichContent> mContents = new List<RichContent>();

    List<GameObject> mMasks = new List<GameObject>();



    private float mPerLineHeight;

    private int mPerCharWidth;

    bool m_IsActive = false;



    void Awake()

    {

        // Line height in local units: font size scaled down by pixelsPerUnit, plus lineSpacing. It
        // is computed once here, so later font size changes do not reach the overlays.
        mPerLineHeight = fontSize / pixelsPerUnit + lineSpacing;

    }







    /// <summary>
    /// Discards old overlays, re-measures the character width used for image placeholders,
    /// re-splits mOriginText and rebuilds base.text. Clearing m_IsActive makes the next active
    /// Update rebuild overlays for the new layout.
    /// </summary>
    public virtual void Refresh()

    {



        for (int i = 0; i < mMasks.Count; i++)

        {

            GameObject.Destroy(mMasks[i]);

        }

        mMasks.Clear();



        mPerCharWidth = Utils.GetCharacterWidth(this);



        mContents = SplitContent(mOriginText);



        // Cleared first because AddContent appends, leaving base.text as the pieces' ShowText in
        // order, which SetContents relies on for character offsets.
        base.text = string.Empty;

        for (int i = 0; i < mContents.Count; i++)

        {

            AddContent(mContents[i]);

        }



        m_IsActive = false;



    }



    public void Update()

    {

        // Runs SetContents once per refresh, and only while active in the hierarchy, so a hidden
        // text gets its overlays on the first frame it is shown.
        if (gameObject.activeInHierarchy && !m_IsActive)

        {

            m_IsActive = true;

            this.StartCoroutine(SetContents());

        }



    }





    protected virtual IEnumerator SetContents()

    {

        // Waits so the text generator has laid out the new base.text before character positions
        // are read.
        yield return new WaitForEndOfFrame();



        // For this language no overlays are built, but the finished event below still fires.
        if (Localization.currentLanguage == "ar")

        {



        }

        else

        {

            int charStartIndex = 0;

            // charStartIndex grows by the current piece's ShowText length before i advances, so it
            // is always the offset of piece i in base.text, tag characters included.
            for (int i = 0; i < mContents.Count; charStartIndex += mContents[i].ShowText.Length, i++)

            {

                if (mContents[i].Type == RichContentType.Normal)

                {

                    continue;

                }



                int startLength = 0;

                int endLength = 0;

                // The offsets skip the piece's own markup. For an image, "<color=#ffffff00>" is 17
                // characters, so the span runs from the leading space to the trailing space. For a
                // link, after "Meet at " (8 characters), "12:30" shows as 28 characters and spans
                // indices 23 to 27.
                if (mContents[i].Type == RichContentType.Image)

                {

                    startLength = 17;

                    endLength = 8;

                }

                else

                {

                    startLength = 15;

                    endLength = 8;

                }



                RichContent content = mContents[i];



                int endCharIndex = charStartIndex + content.ShowText.Length - 1 - endLength;

                UICharInfo endCharInfo = cachedTextGenerator.characters[endCharIndex];

                Vector2 endPos = endCharInfo.cursorPos;

                // Moves to the right edge of the last character, so end minus start covers it
                // fully.
                endPos.x += endCharInfo.charWidth;



                UICharInfo startCharInfo = cachedTextGenerator.characters[charStartIndex + startLength];

                Vector2 startPos = startCharInfo.cursorPos;

                AddControl(mContents[i], startPos, endPos, charStartIndex + startLength, endCharIndex);



            }



        }





        OnSetContentEnd();

        yield return null;



    }



    /// <summary>
    /// Only images change their ShowText here, and the new value must be stored because SetContents
    /// measures offsets from it.
    /// </summary>
    protected virtual void AddContent(RichContent content)

    {

        switch (content.Type)

        {

            case RichContentType.Normal:

                base.text += content.ShowText;

                break;

            case RichContentType.Image:

                // PureText is a sprite name, optionally followed by a comma and a width in pixels;
                // Convert.ToInt32 throws if that width is not a number.
                string[] split = content.PureText.Split(',');

                if (split.Length == 0)

                {

                    return;

                }

                int width = mPerCharWidth;

                if (split.Length == 2)

                {

                    width = Convert.ToInt32(split[1]);

                }



                float cHeight = this.preferredHeight;



                // One dot per whole character width, between two spaces, in a fully transparent
                // color, so the text reserves room without showing anything. For example, width 40
                // and character width 12 give 3 dots.
                int offset = (int)Math.Floor(width * 1.0f / mPerCharWidth);

                StringBuilder sb = new StringBuilder();

                sb.Append("<color=#ffffff00> ");

                for (int i = 0; i < offset; i++)

                {

                    sb.Append(".");

                }

                sb.Append(" </color>");

                content.ShowText = sb.ToString();



                base.text += sb.ToString();

                break;

            case RichContentType.LinkText:

                base.text += content.ShowText;

                break;

            case RichContentType.Url:

                base.text += content.ShowText;

                break;

            default:

                base.text += content.ShowText;

                break;

        }

    }



    /// <summary>
    /// Positions are in generator pixels, and NewMaskControl divides x, y and width by
    /// pixelsPerUnit. Height is passed as mPerLineHeight, already in local units.
    /// </summary>
    protected virtual void AddControl(RichContent content, Vector2 startPos, Vector2 endPos, int startCharIndex, int endCharIndex)

    {

        int startLineIndex = GetLineIndex(startCharIndex);

        int endLineIndex = GetLineIndex(endCharIndex);





        if (content.Type == RichContentType.LinkText || content.Type == RichContentType.Url)

        {

            // cursorPos.y is lower on later lines, so a smaller end y means the link wrapped. The
            // link is then covered by two overlays: start to the right edge, and left edge to end.
            // Like the generator's positions, the values in local units are scaled up by
            // pixelsPerUnit, which NewMaskControl divides out.
            if ((startPos.y - 0.1) > endPos.y)

            {

                NewMaskControl(content, content.ID, startPos.x, -startLineIndex * mPerLineHeight * pixelsPerUnit, rectTransform.rect.width * pixelsPerUnit - startPos.x, mPerLineHeight);

                NewMaskControl(content, content.ID, 0, -endLineIndex * mPerLineHeight * pixelsPerUnit, endPos.x, mPerLineHeight);

            }

            else

            {

                // On a single line, the overlay's corner is the first character's cursor position.
                NewMaskControl(content, content.ID, startPos.x, startPos.y, endPos.x - startPos.x, mPerLineHeight);

            }



        }

        else if (content.Type == RichContentType.Image)

        {

            string[] split = content.PureText.Split(',');

            // Only the start line is used: the overlay spans the transparent run, and split[0]
            // names the sprite to load.
            NewImageControl(content, content.ID, startPos.x, -startLineIndex * mPerLineHeight * pixelsPerUnit, endPos.x - startPos.x, mPerLineHeight, split[0]);

        }

        else

        {

            return;

        }

    }



    /// <summary>
    /// Returns the line whose start is at or before charIndex and whose next line starts after it,
    /// otherwise the last line. With lines starting at 0, 20 and 41, index 25 gives 1 and index 50
    /// gives 2. With one line the loop is skipped and 0 is returned.
    /// </summary>
    protected virtual int GetLineIndex(int charIndex)

    {

        for (int i = 0; i <= (cachedTextGenerator.lineCount - 2); i++)

        {

            if (cachedTextGenerator.lines[i].startCharIdx <= charIndex)

            {

                if (cachedTextGenerator.lines[i + 1].startCharIdx > charIndex)

                {

                    return i;

                }

            }

        }

        return cachedTextGenerator.lineCount - 1;

    }



    protected virtual GameObject NewMaskControl(RichContent content, int contentIndex, float x, float y, float width, float height)

    {

        GameObject go = GameObject.Instantiate(maskModel);

        go.SetActive(true);



        RectTransform rt = go.GetComponent<RectTransform>();

        rt.SetParent(this.transform);

        // SetParent keeps the world transform by default, which can change local scale; resetting
        // it keeps sizes in this text's local units.
        rt.localScale = Vector3.one;



        // A top-left pivot makes x and y place the overlay's upper-left corner, so it extends
        // right and down.
        rt.pivot = new Vector2(0, 1);

        rt.localPosition = new Vector2(x / pixelsPerUnit, y / pixelsPerUnit);

        rt.sizeDelta = new Vector2(width / pixelsPerUnit, height);



        Button button = go.GetComponent<Button>();



        MaskClickAction action = new MaskClickAction();

        action.Content = content;

        action.uiMod = uiMod;



        button.onClick.AddListener(action.OnMaskClick);

        // Recorded so the next Refresh destroys it.
        mMasks.Add(go);

        return go;

    }



    protected virtual GameObject NewImageControl(RichContent content, int contentIndex, float x, float y, float width, float height, string res)

    {

        // An image overlay is a full mask overlay, so it is clickable like a link.
        GameObject go = NewMaskControl(content, contentIndex, x, y, width, height);

        go.GetComponent<Image>().sprite = ResourceManager.LoadSprite(res);

        return go;

    }





    /// <summary>
    /// The string is cut at &lt;split&gt; marks placed around each tag and each time. Empty pieces
    /// are dropped but still count toward the index, so a text that starts with a tag gets an empty
    /// first piece and its first ID is 1.
    /// </summary>
    protected virtual List<RichContent> SplitContent(string txt)

    {

        Regex reg = new Regex(@"(<gh.*?/>)");

        string result = reg.Replace(txt, "<split>$1<split>");

        // A time inside a tag (no '<' before its "/>") stays in the tag.
        reg = new Regex(@"([0-9]*[0-9]:[0-9]*[0-9]:[0-9]*[0-9]|[0-9]*[0-9]:[0-9]*[0-9])(?![^<]*/>)");

        result = reg.Replace(result, "<split>$1<split>");

        string[] split = result.Split(new string[] { "<split>" }, StringSplitOptions.None);



        List<RichContent> contents = new List<RichContent>();

        for (int i = 0; i < split.Length; i++)

        {

            string s = split[i];

            if (s.Length == 0)

            {

                continue;

            }

            RichContent content = new RichContent();

            content.OriginText = s;



            // A piece that is a whole time, not a tag holding one: three-part times stay plain,
            // while two-part times become green links.
            if (Regex.IsMatch(s, @"^[0-9]*[0-9]:[0-9]*[0-9]:[0-9]*[0-9]$"))

            {

                content.PureText = s;

                content.ShowText = string.Format("{0}", s);

                content.Type = RichContentType.Normal;

                content.ID = i;

            }

            else if (Regex.IsMatch(s, @"^[0-9]*[0-9]:[0-9]*[0-9]$"))

            {

                content.PureText = s;

                content.ShowText = string.Format("<color='green'>{0}</color>", s);

                content.Type = RichContentType.LinkText;

                content.ID = i;

            }

            else if (Regex.IsMatch(s, @"<gh.*?/>") && Regex.IsMatch(s, @"CONTENT='(.*?)'") && Regex.IsMatch(s, @"VALUE='(.*?)'") && Regex.IsMatch(s, @"TYPE='([0-9])'"))

            {

                // Reached only when CONTENT, VALUE and TYPE are all present. TYPE's single digit
                // is parsed as the enum's number, so 1 gives LinkText, 2 Image and 3 Url.
                string str = Regex.Match(s, @"CONTENT='(.*?)'").Groups[1].Value;

                string type = Regex.Match(s, @"TYPE='([0-9])'").Groups[1].Value;

                content.PureText = str;

                content.ShowText = string.Format("<color='green'>{0}</color>", str);

                content.Value = Regex.Match(s, @"VALUE='(.*?)'").Groups[1].Value;

                content.Type = (RichContentType)Enum.Parse(typeof(RichContentType), type);

                content.ID = i;

            }

            else

            {

                // Everything else, including a tag that lacks an attribute, is shown as raw text.
                content.Type = RichContentType.Normal;

                content.PureText = s;

                content.ShowText = s;

                content.ID = i;

            }

            contents.Add(content);

        }

        return contents;

    }



    protected virtual void OnSetContentEnd()

    {

        // preferredHeight is read after layout, so it reflects the final text.
        object[] data = new object[] { 9, controlID, preferredHeight };

        uiMod.OnEvent(data);

    }



    /// <summary>
    /// ShowText is what gets appended to base.text. PureText is the inner text, or the sprite spec
    /// for images, and ID is the piece's index in the split array.
    /// </summary>
    public class RichContent

    {

        public string PureText;

        public string OriginText;

        public string ShowText;

        public string Value;

        public RichContentType Type;

        public int ID;

    }



    public class MaskClickAction

    {

        public RichContent Content;



        public UIMod uiMod;

        public void OnMaskClick()

        {

            // Clicking sends 10, 1 and the bound piece to uiMod.
            object[] data = new object[] { 10, 1, Content };

            uiMod.OnEvent(data);

        }

    }



    /// <summary>
    /// Declaration order sets the numbers matched against a tag's TYPE digit.
    /// </summary>
    public enum RichContentType

    {

        Normal,

        LinkText,

        Image,

        Url

    }

}
