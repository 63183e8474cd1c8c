/*
 * Builds a list of timed actions from an XML resource: every child element of each action/apply
 * node becomes a debuff, damage, visual effect or sound action. Frame numbers in the file are
 * turned into seconds at 30 frames per second. The attacker fields on this object are copied into
 * each damage or debuff action as it is created, so they must be set before Load is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;
using System.Globalization;

public class KApplySequence
{

    /// <summary>
    /// Seconds per frame at 30 fps, e.g. frame 15 becomes 0.5 seconds.
    /// </summary>
    private const float FIXED_FRAME_TIME = ( 1f / 30f );
    public int m_index;

    public bool m_critical;
    public float m_damage;      
    public int m_attackerID;
    public int m_attackerLevel;
    public float m_fireDamage;
    public float m_coldDamage;
    public float m_lightningDamage;
    public float m_poisonDamage;


    public float m_accumTime;
    /// <summary>
    /// Load appends to this list without clearing it, so calling it twice keeps both sets of
    /// actions.
    /// </summary>
    public List<KActionData> m_datas = new List<KActionData>();

    public void Load( string filePath )
    {
        // Resources.Load returns null for a missing path, and reading text then throws
        // NullReferenceException.
        TextAsset textAsset = (TextAsset)Resources.Load( filePath );

        XmlDocument xmlDocument = new XmlDocument();
        // A null resolver stops the XML parser from fetching external resources such as DTDs.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml( textAsset.text );

        XmlNodeList nodeList = null;
        // Matches apply elements directly under a root action element.
        nodeList = xmlDocument.SelectNodes( "action/apply" );

        for ( int i = 0; i < nodeList.Count; ++i )
        {
            XmlNode node = nodeList[i];
            for ( int j = 0; j < node.ChildNodes.Count; ++j )
            {
                XmlNode childNode = node.ChildNodes[j];

                // Elements with other names, and text or comment nodes, match no case and are
                // skipped.
                switch ( childNode.Name )
                {
                // Required attributes are frame, enum, duration, value1 and value2; a missing one
                // makes Value throw NullReferenceException.
                case "debuff":
                {
                        KActionDebuff kActionData = new KActionDebuff();
                        kActionData.m_damage = m_damage;
                        kActionData.m_attackerID = m_attackerID;
                        kActionData.m_attackerLevel = m_attackerLevel;
                        kActionData.m_time = float.Parse( childNode.Attributes.GetNamedItem( "frame" ).Value, CultureInfo.InvariantCulture ) * FIXED_FRAME_TIME;
                        // Enum.Parse is case-sensitive and throws ArgumentException for a name not
                        // in eBUFF_TYPE.
                        kActionData.m_debuffType = (eBUFF_TYPE)Enum.Parse( typeof( eBUFF_TYPE ), childNode.Attributes.GetNamedItem( "enum" ).Value );
                        // Unlike frame, duration is read as seconds and not scaled.
                        kActionData.m_duration = float.Parse( childNode.Attributes.GetNamedItem( "duration" ).Value, CultureInfo.InvariantCulture );
                        kActionData.m_values.Add( float.Parse( childNode.Attributes.GetNamedItem( "value1" ).Value, CultureInfo.InvariantCulture ) );
                        kActionData.m_values.Add( float.Parse( childNode.Attributes.GetNamedItem( "value2" ).Value, CultureInfo.InvariantCulture ) );
                        m_datas.Add( kActionData );
                    }
                    break;
                case "damage":
                    {
                        KActionDamage kActionData = new KActionDamage();
                        // Only damage actions receive m_critical.
                        kActionData.m_critical = m_critical;
                        kActionData.m_damage = m_damage;
                        kActionData.m_attackerID = m_attackerID;
                        kActionData.m_attackerLevel = m_attackerLevel;
                        kActionData.m_time = float.Parse( childNode.Attributes.GetNamedItem( "frame" ).Value, CultureInfo.InvariantCulture ) * FIXED_FRAME_TIME;
                        kActionData.m_percent = float.Parse( childNode.Attributes.GetNamedItem( "per" ).Value, CultureInfo.InvariantCulture );

                        m_datas.Add( kActionData );
                    }
                    break;
                // Here auto and duration are optional; a vfx duration is given in frames and
                // converted, unlike the debuff duration.
                case "vfx":
                    {
                        KActionVisualFx kActionData = new KActionVisualFx();
                        kActionData.m_time = float.Parse( childNode.Attributes.GetNamedItem( "frame" ).Value, CultureInfo.InvariantCulture ) * FIXED_FRAME_TIME;
                        kActionData.m_pathVFx = childNode.Attributes.GetNamedItem( "path" ).Value;
                        kActionData.m_attachNodeName = childNode.Attributes.GetNamedItem( "node" ).Value;
                        kActionData.m_offsetPosition.x = float.Parse( childNode.Attributes.GetNamedItem( "x" ).Value, CultureInfo.InvariantCulture );
                        kActionData.m_offsetPosition.y = float.Parse( childNode.Attributes.GetNamedItem( "y" ).Value, CultureInfo.InvariantCulture );
                        kActionData.m_offsetPosition.z = float.Parse( childNode.Attributes.GetNamedItem( "z" ).Value, CultureInfo.InvariantCulture );
                        kActionData.m_scale = float.Parse( childNode.Attributes.GetNamedItem( "scale" ).Value, CultureInfo.InvariantCulture );
                        kActionData.m_speed = float.Parse( childNode.Attributes.GetNamedItem( "speed" ).Value, CultureInfo.InvariantCulture );
                        XmlNode autoAttribute = childNode.Attributes.GetNamedItem( "auto" );
                        if ( autoAttribute != null )
                        {
                            // bool.Parse accepts true or false in any letter case and throws on
                            // anything else.
                            kActionData.m_auto = bool.Parse( autoAttribute.Value );
                        }
                        XmlNode durationAttribute = childNode.Attributes.GetNamedItem( "duration" );
                        if ( durationAttribute != null )
                        {
                            kActionData.m_duration = float.Parse( durationAttribute.Value, CultureInfo.InvariantCulture ) * FIXED_FRAME_TIME;
                        }
                        m_datas.Add( kActionData );
                    }
                    break;
                case "sfx":
                    {
                        KActionSoundFx kActionData = new KActionSoundFx();
                        kActionData.m_time = float.Parse( childNode.Attributes.GetNamedItem( "frame" ).Value, CultureInfo.InvariantCulture ) * FIXED_FRAME_TIME;
                        // Sound actions need only frame and name.
                        kActionData.m_name = childNode.Attributes.GetNamedItem( "name" ).Value;
                        m_datas.Add( kActionData );
                    }
                    break;
                }
            }
        }
    }

}
