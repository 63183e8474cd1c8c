/*
 * Spawns floating combat popups. Each method clones a prefab from KResourceManager, places it at
 * the given world position and moves it to the UI_EX layer through KUtil.SetLayer. It then styles
 * the label or sprite inside the clone. The manager keeps no reference to the clones.
 */
using UnityEngine;

public class KDamageFontManager : KMonoSingletonGeneratable<KDamageFontManager>
{
	public bool Init()
	{
		return true;
	}

    /// <summary>
    /// Heal amounts use the damage prefab with a green-to-yellow gradient. The number is printed
    /// with float ToString, so fractions show as they are.
    /// </summary>
    public void AddHealFont(Vector3 pos, float heal)
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/dmg001");
        go.transform.position = pos;
        KUtil.SetLayer(go, LayerMask.NameToLayer("UI_EX"), true);

        UILabel label = go.GetComponentInChildren<UILabel>();
        label.text = heal.ToString();
        label.gradientTop = Color.green;
        label.gradientBottom = Color.yellow;
    }

    /// <summary>
    /// Same steps as AddHealFont, but the gradient runs from blue to yellow.
    /// </summary>
    public void AddHealMPFont(Vector3 pos, float heal)
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/dmg001");
        go.transform.position = pos;
        KUtil.SetLayer(go, LayerMask.NameToLayer("UI_EX"), true);

        UILabel label = go.GetComponentInChildren<UILabel>();
        label.text = heal.ToString();
        label.gradientTop = Color.blue;
        label.gradientBottom = Color.yellow;
    }

    /// <summary>
    /// Picks the icon by setting the sprite name on the cloned buff prefab. eBUFF_FONT values
    /// without a case keep whatever sprite the prefab has.
    /// </summary>
    public void AddBuffFont(Vector3 pos, eBUFF_FONT type)
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/buff");
        go.transform.position = pos;
        KUtil.SetLayer(go, LayerMask.NameToLayer("UI_EX"), true);      

        UISprite sprite = go.GetComponentInChildren<UISprite>();
     
        switch (type)
        {
            case eBUFF_FONT.IMMUNE:     
                sprite.spriteName = "buff_001";                
                break;

            case eBUFF_FONT.ATK_UP:     
                sprite.spriteName = "buff_002";                 
                break;

            case eBUFF_FONT.ATK_DOWN:   
                sprite.spriteName = "buff_003";                 
                break;

            case eBUFF_FONT.RANGE_DOWN: 
                sprite.spriteName = "buff_004";                 
                break;

            case eBUFF_FONT.HEAL_DOWN:  
                sprite.spriteName = "buff_005";                 
                break;

            case eBUFF_FONT.DEF_UP:     
                sprite.spriteName = "buff_006";                 
                break;

            case eBUFF_FONT.DEF_DOWN:   
                sprite.spriteName = "buff_007";                 
                break;

            case eBUFF_FONT.ATK_SPEED_UP:   
                sprite.spriteName = "buff_008";                 
                break;

            case eBUFF_FONT.ATK_SPEED_DOWN: 
                sprite.spriteName = "buff_009";                 
                break;

            case eBUFF_FONT.HEAL:
                sprite.spriteName = "buff_010";
                break;
            case eBUFF_FONT.SUCK:      
                sprite.spriteName = "buff_011";                 
                break;

            case eBUFF_FONT.STUN:
                sprite.spriteName = "buff_012";
                break;
            case eBUFF_FONT.FREEZE:     
                sprite.spriteName = "buff_013";                 
                break;

            case eBUFF_FONT.SLOW:      
                sprite.spriteName = "buff_014";                 
                break;

            case eBUFF_FONT.RAGE_MODE: 
                sprite.spriteName = "buff_015";                 
                break;

            case eBUFF_FONT.DODGE: 
                sprite.spriteName = "buff_016";                 
                break;            

            case eBUFF_FONT.POISON:      
                sprite.spriteName = "buff_018";                 
                break;

            case eBUFF_FONT.BURN:      
                sprite.spriteName = "buff_019";                 
                break;
        }
    }

    public void AddDamageFont(Vector3 pos, float damage, eTEAM_TYPE team, bool critical)
    {
        GameObject  go      = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/dmg001");
        go.transform.position = pos;
        KUtil.SetLayer(go, LayerMask.NameToLayer("UI_EX"), true);      

        UILabel     label   = go.GetComponentInChildren<UILabel>();
        label.text          = damage.ToString();
        // The gradient is turned off so the flat label color set below shows.
        label.applyGradient = false;

        // RED team numbers are red whether critical or not. BLUE criticals turn yellow and grow to
        // 1.5 scale, which needs a TweenScale on the label's object. Other teams keep the prefab's
        // color.
        switch (team)
        {
            case eTEAM_TYPE.RED:
                {
                    if (critical)
                    {
                        label.color = Color.red;
                    }
                    else
                    {
                        label.color = Color.red;
                    }
                }
                break;

            case eTEAM_TYPE.BLUE:
                {
                    if (critical)
                    {
                        label.color = Color.yellow;                                          
                        TweenScale  tweenScale  = label.gameObject.GetComponent<TweenScale>();
                        tweenScale.to = new Vector3(1.5f, 1.5f, 1.5f);
                    }
                    else
                    {
                        label.color = Color.white;
                    }
                }
                break;
        }
    }
}
