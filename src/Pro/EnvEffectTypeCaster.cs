/*
 * Maps a trigger type's integer value through a static table: 0 gives Empty, 1 and 2 give
 * SandDust, and any other value gives Empty.
 */
using UnityEngine;

namespace Pro
{
	/// <summary>
	/// Env effect type caster.
	/// </summary>
	public class EnvEffectTypeCaster
	{
		
		public static EnvEffectType[] EnvEffectTypeCast = new EnvEffectType[3] {EnvEffectType.Empty, EnvEffectType.SandDust,  EnvEffectType.SandDust };
		
		public EnvEffectType TriggerEnvEffect (EnvEffectTriggerType triggerType)
		{
			int id = (int)triggerType;
			if (id < 0 || id >= EnvEffectTypeCast.Length)
				return EnvEffectType.Empty;
			return EnvEffectTypeCast [id];
		}
	}

}
