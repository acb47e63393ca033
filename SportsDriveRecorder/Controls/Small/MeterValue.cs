using System;
using System.Windows.Forms;

namespace SportsDriveRecorder.Controls.Small
{
    /// <summary>
    /// メーターの表示値 (アニメーション時は目標値へ少しずつ近づける)
    /// </summary>
    public class MeterValue : IDisposable
    {
        /// <summary>アニメーションの間隔 [ms]</summary>
        private const int INTERVAL = 30;

        /// <summary>1回で縮める差の割合</summary>
        private const float RATE = 0.3f;

        private readonly Timer timer = new Timer { Interval = INTERVAL };
        private float target;

        /// <summary>表示値が変わった</summary>
        public event EventHandler Changed;

        public MeterValue()
        {
            timer.Tick += (sender, e) => Update(Math.Abs(target - Value) < 0.5f ? target : Value + (target - Value) * RATE);
        }

        /// <summary>表示値</summary>
        public float Value { get; private set; }

        /// <summary>
        /// 値を設定します (animate: 表示値を目標値へ少しずつ動かす)
        /// </summary>
        public void Set(float value, bool animate)
        {
            target = value;
            if (animate && value != Value) { timer.Start(); }
            else { Update(value); }
        }

        private void Update(float value)
        {
            if (value == target) { timer.Stop(); }
            if (value == Value) { return; }
            Value = value;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
