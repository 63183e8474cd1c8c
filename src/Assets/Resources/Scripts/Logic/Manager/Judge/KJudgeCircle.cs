/*
 * Circular hit area that attacks hittable enemy units overlapping its radius through
 * KAttackManager, hitting each unit once. Units beyond an inner limit range, set by the owner's
 * stats, take reduced damage. It can also bounce enemy missiles. DEVELOP_INIT and
 * DEVELOP_DRAW_SIGHT draw the radius as a red line loop.
 */
using UnityEngine;

public class KJudgeCircle : KJudge
{
	public LineRenderer	m_lineRender;
	public int m_numSegments = 30;
	private float m_radius = 1.0f;

	public virtual void DEVELOP_INIT()
	{
		m_lineRender = gameObject.AddComponent<LineRenderer>();
		Color c1 = new Color(1, 0, 0, 1.0f);
		m_lineRender.material = new Material(Shader.Find("Particles/Additive"));
		m_lineRender.SetColors(c1, c1);
		m_lineRender.SetWidth(0.05f, 0.05f);
		m_lineRender.SetVertexCount(m_numSegments + 1);
	}

	public virtual void DEVELOP_DRAW_SIGHT()
	{
		if (m_lineRender == null)
		{
			return;
		}

		// With m_numSegments + 1 points, the last point lands at 2π on top of the first and closes
		// the loop; 30 segments give 12° steps. The y of 0.01 lifts the line just above the
		// judge's height.
		float theta_scale = (2.0f * Mathf.PI) / (float)m_numSegments;
		float curTheta = 0.0f;

		for (int i = 0; i < m_numSegments + 1; ++i)
		{
			float radius = m_radius;
			float x = radius * Mathf.Cos(curTheta);
			float y = radius * Mathf.Sin(curTheta);
			Vector3 pos = new Vector3(x, 0.01f, y);
			pos += this.transform.position;
			m_lineRender.SetPosition(i, pos);

			curTheta += theta_scale;
		}

	}

	public override bool Init()
	{
		return true;
	}

	public override void Tick()
	{
		// Hits are checked before base.Tick, so a judge still hits on the frame its lifetime runs
		// out.
		UpdateJudge();
		base.Tick();
	}

	public void SetData(float r)
	{
		m_radius = r;
	}

	private void UpdateJudge()
	{
        Transform       tm          = this.transform;
        KUnit           offense     = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(m_masterID);
        KUnit           defence     = null;

        // The limit range is a percentage of the radius: radius 4 with m_limitRangePer 50 gives 2.
        // A value of zero turns the reduction off. The owner unit must exist.
        float           limitRange  = m_radius * offense.Ablility.m_limitRangePer * 0.01f;

		for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_units.Count; ++i)
		{
			defence = KMonoSingletonGeneratable<KActorManager>.Instance.m_units[i];

			if (defence.IsPossibleHit() == false)
			{
				continue;
			}

			if (this.m_team == defence.Team)
			{
				continue;
			}

			if (true == IsApplyID(defence.ID))
			{
				continue;
			}

			bool isCollisionTar = KUtil.IsCollisionSphere(tm.position, defence.transform.position, m_radius, defence.Ablility.m_size * 0.5f);
			if (true == isCollisionTar)
			{
				float baseDamage = m_damage;
				// Units that touch the outer radius but not the limit range get reduced damage.
				// m_damage is changed only for this AddAttack call, because Damage reads it, and
				// is restored right after.
				if (limitRange != 0.0f && false == KUtil.IsCollisionSphere(tm.position, defence.transform.position, limitRange, defence.Ablility.m_size * 0.5f))
				{
					m_damage = KUtil.GetPercentValue(m_damage, offense.Ablility.m_limitRangeDamagePer);
				}
                               
				KMonoSingletonGeneratable<KAttackManager>.Instance.AddAttack(Damage, offense, defence, ActionPath);
				m_damage = baseDamage;
				AddApplyID(defence.ID);
			}
			
		}

		// For a RED-team owner, any charge damage bonus is cleared once this judge ticks, and an
		// ATK_DOWN icon is shown.
		if ( eTEAM_TYPE.RED == offense.Team && offense.Ablility.m_buffChargeDamagePer != 0.0f )
        {
			offense.Ablility.m_buffChargeDamagePer = 0.0f;
			KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(offense.TM.position, eBUFF_FONT.ATK_DOWN);
        }

		if (m_missilBounce != 0.0f)
		{
			for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_missiles.Count; ++i)
			{
				KMissile missile = KMonoSingletonGeneratable<KActorManager>.Instance.m_missiles[i];
				if (this.m_team == missile.Team)
				{
					continue;
				}

				bool isCollisionTar = KUtil.IsCollisionSphere(tm.position, missile.transform.position, m_radius, 0.5f);
				if (true == isCollisionTar)
				{
					// The int Range overload gives 0 to 99, so a bounce chance of 30 bounces on 31
					// of the 100 possible values.
					float randValue = Random.Range(0, 100);
					if (randValue <= m_missilBounce)
					{
						KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_missile_bounce_0001");
						missile.Bounce(tm.position);
						AddApplyID(missile.ID);
					}
				}
			}
		}        
    }
}
