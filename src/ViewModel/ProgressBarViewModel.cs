/*
 * Holds the title and percentage shown by a progress bar window, computed from total and completed
 * counts.
 */
using System.Windows;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public class ProgressBarViewModel : BaseViewModel
    {
        public ProgressBarViewModel()
        {
        }

        /// <summary>
        /// 更新进度
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="total">总数</param>
        /// <param name="completed">已完成数</param>
        public void ProgressBar(string title, int total, int completed)
        {
            Title = title;
            // Gives a percentage: 3 of 8 completed gives 37.5. A total of zero or less gives 0
            // instead of Infinity or NaN, and completed above total is not capped at 100.
            ProgressSpeed = total > 0 ? completed * 100.0 / total : 0;
        }

        private int loadTotal;
        private int loadCompleted;

        /// <summary>
        /// Starts counting <paramref name="total"/> loading steps under a title; called without a
        /// total it counts one step as done.
        /// </summary>
        public void SetLoadCount(int total = 0, string title = null)
        {
            if (total > 0)
            {
                loadTotal = total;
                loadCompleted = 0;
                ProgressBar(title, total, 0);
            }
            else
            {
                ProgressBar(Title, loadTotal, ++loadCompleted);
            }
        }

        private string _title;
        /// <summary>
        /// 标题
        /// </summary>
        public virtual string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged();
            }
        }

        private double _progressSpeed;
        /// <summary>
        /// 进度
        /// </summary>
        public virtual double ProgressSpeed
        {
            get { return _progressSpeed; }
            set
            {
                _progressSpeed = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Hides the base Window, so BaseViewModel.SetWindow and CloseWindow do not use this
        /// property.
        /// </summary>
        public new virtual Window Window { get; set; }
    }
}
