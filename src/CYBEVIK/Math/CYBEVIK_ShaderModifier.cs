/*
 * Sets one float property on the renderer's shared material once, at Start. Because the shared
 * material is changed, every renderer using it sees the value. Later edits to the fields are not
 * applied, and the GameObject needs a Renderer.
 */
using UnityEngine;

namespace CYBEVIK.Math
{
	public class CYBEVIK_ShaderModifier : MonoBehaviour 
	{
		[SerializeField][Tooltip("修改的参数名称")]
		public string m_paramName = "_ReplaySpeed";

		[SerializeField][Tooltip("修改的参数数值")]
		public float m_paramValue = 0.5f;
		
		private void Start()
		{
			this.m_tansform = transform;

			this.m_material = GetComponent<Renderer>().sharedMaterial;
			this.m_material.SetFloat(this.m_paramName, this.m_paramValue);
		}

		[System.NonSerialized][Tooltip("变换对象")]
		private Transform m_tansform;

		private Material m_material;
	}
}
