/*
 * Acts as the combo-box counterpart of UCToolBarButton: it carries a data object and draws the
 * same two-pixel strip on its left edge, red when DrawLine is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SollaTro
{
    public class UCToolBarControl : System.Windows.Controls.ComboBox
    {
        protected bool mbDrawLine;

        /// <summary>
        /// 当前界面元素包含的数据，建议保存菜单浏览窗口的菜单数据
        /// </summary>
        public object objData { get; set; }  //保存CUIWPFMenuItem 

        /// <summary>
        /// 绘制分割线(即自己的菜单微紧邻上一个兄弟菜单，显示一条红线予与区分)
        /// </summary>
        public bool DrawLine
        {
            get
            {
                return mbDrawLine;
            }
            set
            {
                mbDrawLine = value;
            }
        }

        public void updateStyle()
        {
        }

        /// <summary>
        /// 如果该按钮显示分割线，在按钮左边绘制 2 个像素的直线
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // The strip spans ActualHeight at 2 pixels wide and is transparent when DrawLine is
            // false. Setting DrawLine only stores the flag, so the strip changes when the control
            // is next rendered.
            Rect rc = new Rect(0, 0, 2, this.ActualHeight);
            if (mbDrawLine)
                drawingContext.DrawRectangle(System.Windows.Media.Brushes.Red, null, rc);
            else
                drawingContext.DrawRectangle(System.Windows.Media.Brushes.Transparent, null, rc);
        }

    }

}
