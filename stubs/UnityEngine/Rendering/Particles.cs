// Stand-in for UnityEngine.ParticleSystem with the modules the game sets (main, emission, shape,
// colorOverLifetime), their MinMaxCurve/MinMaxGradient values, and Gradient. No particle is simulated:
// the system keeps its settings and tells from the game clock whether it is still playing.
namespace UnityEngine
{
	/// <summary>
	/// Only Cone and Mesh exist here, with the numbers Unity gives them. Unity's other shapes, such
	/// as Sphere or Box, are absent.
	/// </summary>
	public enum ParticleSystemShapeType
	{
		Cone = 4,
		Mesh = 6
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time)
		{
			color = col;
			this.time = time;
		}
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	/// <summary>Colour and alpha keys; a new one is white and opaque from start to end.</summary>
	public class Gradient
	{
		GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientColorKey[] colorKeys
		{
			get { return (GradientColorKey[])m_ColorKeys.Clone(); }
			set { m_ColorKeys = (GradientColorKey[])value.Clone(); }
		}

		public GradientAlphaKey[] alphaKeys
		{
			get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
			set { m_AlphaKeys = (GradientAlphaKey[])value.Clone(); }
		}

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}
	}

	public sealed class ParticleSystem : Component
	{
		float m_Duration = 5f;
		bool m_Loop = true;
		MinMaxCurve m_StartDelay = 0f, m_StartLifetime = 5f, m_StartRotation = 0f, m_RateOverTime = 10f;
		MinMaxGradient m_StartColor = Color.white, m_ColorOverLifetime = new Gradient();
		bool m_EmissionEnabled = true, m_ShapeEnabled = true, m_ColorOverLifetimeEnabled;
		ParticleSystemShapeType m_ShapeType = ParticleSystemShapeType.Cone;
		Mesh m_ShapeMesh;
		float m_MeshScale = 1f;
		SpriteRenderer m_ShapeSpriteRenderer;
		bool m_Playing, m_Paused;
		float m_PlayStart, m_PausedAt;

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public ShapeModule shape { get { return new ShapeModule(this); } }
		public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

		/// <summary>The old form of main.startRotation.</summary>
		public float startRotation
		{
			get { return m_StartRotation.constant; }
			set { m_StartRotation = value; }
		}

		/// <summary>Until the delay, the duration and the last particle's lifetime have passed, or for ever when looping.</summary>
		public bool isPlaying
		{
			// The main module here has no loop setting, unlike Unity's, so m_Loop stays true and a
			// played system reads as playing until Stop or Pause. The time limit counts only if
			// m_Loop becomes false.
			get { return m_Playing && !m_Paused && (m_Loop || Time.time - m_PlayStart < m_StartDelay.constantMax + m_Duration + m_StartLifetime.constantMax); }
		}

		public void Play() { Play(true); }

		/// <summary>Starts (or resumes after Pause) this system and, with withChildren, those below it.</summary>
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Family(withChildren))
			{
				if (ps.m_Paused)
					ps.m_PlayStart += Time.time - ps.m_PausedAt;
				else if (!ps.isPlaying)
					ps.m_PlayStart = Time.time;
				ps.m_Playing = true;
				ps.m_Paused = false;
			}
		}

		/// <summary>
		/// Stop here always includes the children and only ends playing. Unity's Stop has overloads
		/// that choose whether children are included and whether live particles are cleared.
		/// </summary>
		public void Stop()
		{
			foreach (ParticleSystem ps in Family(true))
			{
				ps.m_Playing = false;
				ps.m_Paused = false;
			}
		}

		public void Pause()
		{
			foreach (ParticleSystem ps in Family(true))
			{
				if (ps.m_Playing && !ps.m_Paused)
				{
					ps.m_Paused = true;
					ps.m_PausedAt = Time.time;
				}
			}
		}

		ParticleSystem[] Family(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}

		/// <summary>
		/// Only the constant mode exists. Here constant and constantMax are one value, as in Unity,
		/// where constant reads and writes constantMax. Unity's constantMin, curves and mode are
		/// absent.
		/// </summary>
		public struct MinMaxCurve
		{
			float m_ConstantMax;

			public MinMaxCurve(float constant) { m_ConstantMax = constant; }

			public float constant { get { return m_ConstantMax; } set { m_ConstantMax = value; } }
			public float constantMax { get { return m_ConstantMax; } set { m_ConstantMax = value; } }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		/// <summary>One colour or a gradient; gradient is null for a plain colour, as in Unity.</summary>
		public struct MinMaxGradient
		{
			Color m_Color;
			Gradient m_Gradient;

			public MinMaxGradient(Color color)
			{
				m_Color = color;
				m_Gradient = null;
			}

			public MinMaxGradient(Gradient gradient)
			{
				m_Color = Color.white;
				m_Gradient = gradient;
			}

			public Color color { get { return m_Color; } set { m_Color = value; } }
			public Gradient gradient { get { return m_Gradient; } set { m_Gradient = value; } }

			/// <summary>The module hands out and takes in copies, so a changed gradient counts once assigned back.</summary>
			internal MinMaxGradient Copy()
			{
				MinMaxGradient copy = this;
				if (m_Gradient != null)
					copy.m_Gradient = new Gradient { colorKeys = m_Gradient.colorKeys, alphaKeys = m_Gradient.alphaKeys };
				return copy;
			}

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
			public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient(gradient); }
		}

		public struct MainModule
		{
			readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system) { m_System = system; }

			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public MinMaxCurve startDelay { get { return m_System.m_StartDelay; } set { m_System.m_StartDelay = value; } }
			public MinMaxCurve startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
			public MinMaxGradient startColor { get { return m_System.m_StartColor.Copy(); } set { m_System.m_StartColor = value.Copy(); } }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system) { m_System = system; }

			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
			public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
		}

		public struct ShapeModule
		{
			readonly ParticleSystem m_System;

			internal ShapeModule(ParticleSystem system) { m_System = system; }

			public bool enabled { get { return m_System.m_ShapeEnabled; } set { m_System.m_ShapeEnabled = value; } }
			public ParticleSystemShapeType shapeType { get { return m_System.m_ShapeType; } set { m_System.m_ShapeType = value; } }
			public Mesh mesh { get { return m_System.m_ShapeMesh; } set { m_System.m_ShapeMesh = value; } }
			public float meshScale { get { return m_System.m_MeshScale; } set { m_System.m_MeshScale = value; } }
			public SpriteRenderer spriteRenderer { get { return m_System.m_ShapeSpriteRenderer; } set { m_System.m_ShapeSpriteRenderer = value; } }
		}

		public struct ColorOverLifetimeModule
		{
			readonly ParticleSystem m_System;

			internal ColorOverLifetimeModule(ParticleSystem system) { m_System = system; }

			public bool enabled { get { return m_System.m_ColorOverLifetimeEnabled; } set { m_System.m_ColorOverLifetimeEnabled = value; } }
			public MinMaxGradient color { get { return m_System.m_ColorOverLifetime.Copy(); } set { m_System.m_ColorOverLifetime = value.Copy(); } }
		}
	}
}
