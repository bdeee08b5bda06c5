/*
 * Classifies a pointer drag as horizontal or vertical from the per-frame movement in the
 * PointerEventData it wraps.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI.Pagination
{

	/// <summary>
	/// 滑动事件分析模块
	/// </summary>
	public class DragEventAnalysis
	{
		/// <summary>
		/// 限定拖动的平面
		/// </summary>
		public enum eDragPlane
		{
			/// <summary>
			/// 水平拖动
			/// </summary>
			Horizontal, 

			/// <summary>
			/// 垂直拖动
			/// </summary>
			Vertical, 
			
			/// <summary>
			/// 不限制，无拖动
			/// </summary>
			None
		}

		#region 字段属性声明

		private PointerEventData data;
        #endregion

        #region 属性
        //检测Y轴是否滑动幅度大于X轴 限制左右滑和整页上下滑
        public eDragPlane DragPlane
        {
            // The axis with the larger absolute delta wins, so a delta of (3,-5) gives Vertical.
            // Equal values, including no movement at all, give None.
            get
            {
                if (Math.Abs(this.data.delta.x) > Math.Abs(this.data.delta.y))
                    return eDragPlane.Horizontal;
                if (Math.Abs(this.data.delta.y) > Math.Abs(this.data.delta.x))
                    return eDragPlane.Vertical;
                return eDragPlane.None;
            }
        }
        #endregion
        public DragEventAnalysis(PointerEventData data)
		{
			// Only the reference is kept, and delta is read again on each DragPlane access.
			this.data = data;
		}
	}
}
