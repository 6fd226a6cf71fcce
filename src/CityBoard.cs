/*
 * Shows a number from 0 to 99 with digit sprites. A single digit goes on the third renderer alone;
 * two digits go on the first two renderers as tens and ones. Values outside that range leave the
 * display unchanged.
 */
using UnityEngine;

public class CityBoard : MonoBehaviour {
    public Sprite[] numSprites;
    public SpriteRenderer[] nums;

    public void SetNum(int num)
    {
        if (num < 0 || num > 99)
            return;
        if(num < 10)
        {
            nums[0].gameObject.SetActive(false);
            nums[1].gameObject.SetActive(false);
            nums[2].gameObject.SetActive(true);
            nums[2].sprite = numSprites[num];
        }
        else
        {
            nums[0].gameObject.SetActive(true);
            nums[1].gameObject.SetActive(true);
            nums[2].gameObject.SetActive(false);
            // numSprites is indexed by digit value, so it needs at least ten entries; for example,
            // 47 shows numSprites[4] then numSprites[7].
            nums[0].sprite = numSprites[num / 10];
            nums[1].sprite = numSprites[num % 10];
        }
    }
}
