/*
 * Shows an integer as a row of image digits, one PicNumber per slot. During init each slot gets
 * the font prefab, starts at 0 and has its own auto-update turned off, so only this group drives
 * it. Each frame, updateNumber checks whether the requested number differs from the shown one. If
 * it does, and at most once per m_updateTimeMin seconds of real time, it splits the value into
 * per-slot digits, can blank leading zeros and shift the row to keep it aligned, then pushes every
 * digit to its slot.
 */
using UnityEngine;
using System;
using System.Collections;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.UserInterface
{
	public class PicNumberGroup : CYBEVIK.Struct.Base.CYBEVIK_BehaviourBase {
		[SerializeField][Tooltip("当前数字字体预制件")]	protected GameObject m_fontPrefab;
		[SerializeField][Tooltip("图片数字列表")]	protected PicNumber[] m_picNumbers;

		[Tooltip("是否允许开头0的显示")][SerializeField] private bool m_startWithZero;
		[Tooltip("即将设置的数字")][SerializeField] private int m_setNumber;
		[Tooltip("对齐方式")][SerializeField] private Util.Align_Vertical m_align;
		[SerializeField][Tooltip("横向字符宽度，在对齐时需要")] private float m_charWidth = 10f;

		[NonSerialized][Tooltip("图片数字")] private int[] m_showNumbers;
		/// <summary>
		/// -999 means nothing is shown yet, so the first update runs for any requested number
		/// except -999.
		/// </summary>
		[NonSerialized][Tooltip("当前数字")] private int m_number = -999;
		[NonSerialized][Tooltip("初始的坐标")] private Vector3 m_initLocalPos;

		[NonSerialized][Tooltip("更新周期计数")] private float m_updateTimeTick;
		[SerializeField][Range(0, 1)][Tooltip("最小的更新周期")] private float m_updateTimeMin = 0.02f;

		public void setNumber(int number) {
			m_setNumber = number;
		}

		protected override IEnumerator OnInitSelf()
		{
			base.OnInitSelf().MoveNext();

			m_initLocalPos = m_transform.localPosition;
			// Holds one digit per slot, in the same order as m_picNumbers. updateNumber needs it
			// allocated here before it runs.
			m_showNumbers = new int[m_picNumbers.Length];

			foreach (PicNumber picNumber in m_picNumbers) {
				if (picNumber != null) {
					AddWaitingInit(picNumber, Struct.Base.CYBEVIK_InitState.AllInited);
				}
			}
			yield return null;
		}

		protected override IEnumerator OnInitContacts()
		{
			base.OnInitContacts().MoveNext();

			foreach (PicNumber picNumber in m_picNumbers) {
				if (picNumber != null) {
					picNumber.initFront(m_fontPrefab);
					picNumber.m_beginNumber = 0;
					picNumber.m_auotoUpdate = false;
				}
			}

			yield return null;
		}

		protected override void OnUpdate()
		{
			updateNumber();
		}

		public void updateNumber() {
			if (m_setNumber != m_number) {
				// Time adds up only while a change is waiting. With a 0.02 minimum and 0.016 s
				// frames, the first frame stops at 0.016, the second applies the change, and 0.012
				// carries over.
				m_updateTimeTick += App.CYBEVIK_App.realDeltaTime;
				if (m_updateTimeTick < m_updateTimeMin) {
					return;
				}
				m_updateTimeTick -= m_updateTimeMin;

				m_number = m_setNumber;
				int number = m_number;

				int totalLen = m_showNumbers.Length;
				for (int i = 0; i < totalLen; i++) {
					// Fills the slots from the right: 42 in three slots gives [0,4,2]. Digits
					// beyond the slot count are dropped, so 1234 shows as 234.
					m_showNumbers[totalLen - 1 - i] = number % 10;
					number = number / 10;
				}

				if (!m_startWithZero) {
					int zeroNum = 0;
					// Stops before the last slot so a value of zero still shows a single 0.
					// Blanked slots get -1, so [0,4,2] becomes [-1,4,2].
					for (int i = 0; i < totalLen - 1; i++) {
						if (m_showNumbers[i] == 0) {
							m_showNumbers[i] = -1;
							zeroNum++;
						} else {
							break;
						}
					}

					int validNum = m_showNumbers.Length - zeroNum;

					// For [-1,4,2], zeroNum is 1: Center moves the row left by half a char width
					// and Left by a full width. Any other nonzero alignment puts it back at its
					// initial position.
					if (m_align != 0) {
						float shift = 0;
						if (m_align == Util.Align_Vertical.Center) {
							shift = (validNum - m_showNumbers.Length) * 0.5f;
						} else if (m_align == Util.Align_Vertical.Left) {
							shift = -zeroNum;
						}

						Vector3 localPos = m_initLocalPos;
						localPos.x += shift * m_charWidth;
						m_transform.localPosition = localPos;
					}
				}

				for (int i = 0; i < totalLen; i++) {
					if (m_picNumbers[i] != null) {
						m_picNumbers[i].setNumber(m_showNumbers[i]);
						m_picNumbers[i].updateNumber();
					}
				}
			}
		}
	}
}
