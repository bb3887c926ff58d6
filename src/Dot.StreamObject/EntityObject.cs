using System;

namespace Dot.StreamObject
{
    /// <summary>
    /// 資料列的基底類別: 欄位由 AttributeMapping 對應到資料表
    /// </summary>
    public abstract class EntityObject
    {
        private bool _Verified = false;

        /// <summary>
        /// 由資料庫讀出後為 true
        /// </summary>
        public bool Verified
        {
            get { return _Verified; }
            set { _Verified = value; }
        }
    }
}
