/*
 * Holds one record of the UID02813B screen as plain get/set properties over backing fields. Each
 * field starts at an empty string, zero or a fixed default, and no setter validates. Properties
 * tagged with table MMIDTLM name columns of that table; others are tagged with table name
 * VARIABLE, and the state, security and audit properties carry no mapping. The UI class passes
 * instances to its model and replaces the view's copy only when the returned instance passes its
 * checks. PK_DATA turns MMI_DT into an encoded key that the UI's PICKUP branch reads back.
 */
using System;
using System.Collections.Generic;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Ixlelin.Framework.UI;
using Dot.StreamObject;

namespace Ixlelin.UserPanel {
    /// <summary>
    /// Inherits EntityObject; only the members below are defined here, and none of them hold logic
    /// except the computed PK_DATA.
    /// </summary>
    public class UID02813BE : EntityObject {

        /// <summary>
        /// On every retrieve the UI overwrites this from panel UID02813A, key XMMI_NO, so any value
        /// set earlier is replaced before the model sees it.
        /// </summary>
        private string _MMI_NO = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "MMI_NO")]
        public string MMI_NO {
            get { return _MMI_NO; }
            set { _MMI_NO = value; }
        }

        /// <summary>
        /// Acts as the record key here: PK_DATA is built from it alone, PICKUP restores only this
        /// field, and a lookup with no option searches this column.
        /// </summary>
        private string _MMI_DT = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "MMI_DT")]
        public string MMI_DT {
            get { return _MMI_DT; }
            set { _MMI_DT = value; }
        }

        private string _COMP_CODE = "";

        /// <summary>
        /// Tagged with table name VARIABLE rather than MMIDTLM, like TRANS_CODE, WH_CODE,
        /// TRANS_DATE and both ITEM_NAME fields.
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "COMP_CODE")]
        public string COMP_CODE {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }


        /// <summary>
        /// Integer column that starts at 0 until the model fills it.
        /// </summary>
        private int _SERIAL_NO = 0;

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "SERIAL_NO")]
        public int SERIAL_NO {
            get { return _SERIAL_NO; }
            set { _SERIAL_NO = value; }
        }

        private string _TRANS_CODE = "";

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE {
            get { return _TRANS_CODE; }
            set { _TRANS_CODE = value; }
        }

        private string _WH_CODE = "";

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "WH_CODE")]
        public string WH_CODE {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }

        /// <summary>
        /// Has no initializer, so it holds default(DateTime) until set; unlike the string fields it
        /// can never be empty.
        /// </summary>
        private DateTime _TRANS_DATE;

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE {
            get { return _TRANS_DATE; }
            set { _TRANS_DATE = value; }
        }

        private string _ITEM_NO = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO {
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }

        private string _ITEM_NAME01 = "";

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME01")]
        public string ITEM_NAME01 {
            get { return _ITEM_NAME01; }
            set { _ITEM_NAME01 = value; }
        }

        private string _UOM_CODE = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }

        private string _ITEM_NAME02 = "";

        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME02")]
        public string ITEM_NAME02 {
            get { return _ITEM_NAME02; }
            set { _ITEM_NAME02 = value; }
        }

        private string _TRANS_UDFX1 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_UDFX1")]
        public string TRANS_UDFX1 {
            get { return _TRANS_UDFX1; }
            set { _TRANS_UDFX1 = value; }
        }

        private string _TRANS_UDFX3 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_UDFX3")]
        public string TRANS_UDFX3 {
            get { return _TRANS_UDFX3; }
            set { _TRANS_UDFX3 = value; }
        }

        private string _TRANS_UDFX4 = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_UDFX4")]
        public string TRANS_UDFX4 {
            get { return _TRANS_UDFX4; }
            set { _TRANS_UDFX4 = value; }
        }

        /// <summary>
        /// Decimal quantity that starts at 0.
        /// </summary>
        private decimal _TRANS_QTY = 0;

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_QTY")]
        public decimal TRANS_QTY {
            get { return _TRANS_QTY; }
            set { _TRANS_QTY = value; }
        }

        private string _TRANS_RMK = "";

        [AttributeMapping(TableName = "MMIDTLM", ColumnName = "TRANS_RMK")]
        public string TRANS_RMK {
            get { return _TRANS_RMK; }
            set { _TRANS_RMK = value; }
        }


        //--State Information
        public List<LogisticException> Exceptions = new List<LogisticException>();


        /// <summary>
        /// 15 Data Syntax Rules
        /// </summary>
        private string _DATA_ATVT_CODE = "";

        /// <summary>
        /// 16 Business Dictionary
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";

        /// <summary>
        /// 17 Activity Syntax Rules
        /// </summary>
        private string _ATVT_CODE = "";

        /// <summary>
        /// Free-form string with no mapping; it starts empty and nothing in this class reads it.
        /// </summary>
        private string _P_DATA = "";

        /// <summary>
        /// 18 Web Form Information
        /// </summary>
        private Wxf _Wxf = new Wxf();

        /// <summary>
        /// Starts as "Unproven"; OnRetrieve in the UI copies a returned entity into the view only
        /// when this equals "Verified".
        /// </summary>
        public string DATA_STATUS_CODE {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        public string DATA_ATVT_CODE {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }

        public string ATVT_CODE {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        public string P_DATA {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }


        /// <summary>
        /// Setter accepts any instance, including null, and replaces the one created with the
        /// object.
        /// </summary>
        public Wxf Wxf {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        /// <summary>
        /// Recomputed on each read, with no setter, so it always follows the current MMI_DT. For
        /// example, MMI_DT "A1" gives the Base64 form of "MMI_DT=A1". The PICKUP branch splits on
        /// '|' and '=' with Base64 decoding on to get MMI_DT back.
        /// </summary>
        public string PK_DATA {
            get { return ZZGeneral.Base64Encoder("MMI_DT=" + MMI_DT); }
        }


        /// <summary>
        /// Six string security codes, each starting empty and without a column mapping.
        /// </summary>
        private string _USECURITY_CODE1 = "";

        public string USECURITY_CODE1 {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        private string _USECURITY_CODE2 = "";

        public string USECURITY_CODE2 {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        private string _USECURITY_CODE3 = "";

        public string USECURITY_CODE3 {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        private string _USECURITY_CODE4 = "";

        public string USECURITY_CODE4 {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        private string _USECURITY_CODE5 = "";

        public string USECURITY_CODE5 {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        private string _USECURITY_CODE6 = "";

        public string USECURITY_CODE6 {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// Starts at 50 rather than 0; nothing in this class changes it.
        /// </summary>
        private int _USECURITY_RIGHT = 50;

        public int USECURITY_RIGHT {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }

        /// <summary>
        /// Add and change stamps are kept as strings, not DateTime, so they start empty rather than
        /// at a default date.
        /// </summary>
        private string _UZADD_DATE = "";

        public string UZADD_DATE {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        private string _UZADD_USER = "";

        public string UZADD_USER {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        private string _UZCHG_DATE = "";
        public string UZCHG_DATE {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        private string _UZCHG_USER = "";
        public string UZCHG_USER {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
        
        
    }
}
