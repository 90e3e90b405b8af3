/*
 * Defines a flat toolbar button that shows a 16-pixel-wide image, carries an arbitrary data object
 * and can mark itself with a red two-pixel strip along its left edge.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SollaTro
{
    /// <summary>
    /// UCToolBarButton.xaml 的交互逻辑
    /// </summary>
    public partial class UCToolBarButton : Button
    {
        /// <summary>
        /// Created in the constructor and set as Content. ImageSource reads and writes its Source,
        /// so that property works only after construction.
        /// </summary>
        protected System.Windows.Controls.Image img;

        protected bool mbDrawLine;

        public UCToolBarButton()
        {
            InitializeComponent();
            this.MinHeight = 25;
            this.MinWidth = 25;
            // updateStyle runs before img exists, so it cannot rely on the image.
            updateStyle();
            img = new Image();
            img.Width = 16;
            this.Content = img;
        }

        #region 附加属性  *.xaml使用

        public System.Windows.Media.ImageSource ImageSource
        {
            get
            {
                return img.Source;
            }
            set
            {
                img.Source = value;
            }
        }

        #endregion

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

        /// <summary>
        /// 更新界面风格-设置按钮边框为透明，即在非选择状态下，不出现按钮边框
        /// </summary>
        public void updateStyle()
        {
            // Local Background and BorderBrush values take precedence over setters and triggers of
            // the style assigned next, so the button stays borderless for these two properties.
            this.Background = System.Windows.Media.Brushes.Transparent;
            this.BorderBrush = System.Windows.Media.Brushes.Transparent;
            this.Style = CuiStyle.getButtonStyle();
        }


        /// <summary>
        /// 如果该按钮显示分割线，在按钮左边绘制 2 个像素的直线
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // The strip is drawn in every case, transparent when DrawLine is false, 2 pixels wide
            // across the full ActualHeight. The DrawLine setter only stores the flag, so the
            // change shows at the next render.
            Rect rc = new Rect(0, 0, 2, this.ActualHeight);
            if (mbDrawLine)
                drawingContext.DrawRectangle(System.Windows.Media.Brushes.Red, null, rc);
            else
                drawingContext.DrawRectangle(System.Windows.Media.Brushes.Transparent, null, rc);
        }
    }
}
