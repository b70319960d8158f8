/*
 * Carries one score record linking a user, a corporation and a course to two pairs of counts,
 * ShouldSubmit/FactSubmit and ShouldFill/FactFill, a score for each pair and a final score. The
 * class only stores these values and computes none of them from another, so whatever fills it must
 * keep the scores consistent with the counts.
 */
namespace LANBEREX.DORTELOR.Entity
{
    using System;
    [Serializable]
    public class ContentScore
    {
        private int _csid;
        private int _userid;
        /// <summary>
        /// Corporation link; like every int field here it reads 0 until set.
        /// </summary>
        private int _corpid;
        /// <summary>
        /// The submit counts are whole numbers while the scores below are float, so fractional
        /// scores are kept at float precision.
        /// </summary>
        private int _shouldsubmit;
        private int _factsubmit;
        private float _submitscore;
        /// <summary>
        /// ShouldFill and FactFill form the second count pair, matched by FillScore.
        /// </summary>
        private int _shouldfill;
        private int _factfill;
        private float _fillscore;
        /// <summary>
        /// FinalScore is its own stored value, not a sum of SubmitScore and FillScore.
        /// </summary>
        private float _finalscore;
        /// <summary>
        /// Links the record to a course; 0 until set.
        /// </summary>
        private int _CourseID;

        public int CSID
        {
            get
            {
                return this._csid;
            }
            set
            {
                this._csid = value;
            }
        }

        public int UserID
        {
            get
            {
                return this._userid;
            }
            set
            {
                this._userid = value;
            }
        }

        public int CorpID
        {
            get
            {
                return this._corpid;
            }
            set
            {
                this._corpid = value;
            }
        }
        /// <summary>
        /// 应提交次数
        /// </summary>
        public int ShouldSubmit
        {
            get
            {
                return this._shouldsubmit;
            }
            set
            {
                this._shouldsubmit = value;
            }
        }
        /// <summary>
        /// 实际提交次数
        /// </summary>
        public int FactSubmit
        {
            get
            {
                return this._factsubmit;
            }
            set
            {
                this._factsubmit = value;
            }
        }

        /// <summary>
        /// Score for the submit pair; how it relates to ShouldSubmit and FactSubmit is left to the
        /// code that sets it.
        /// </summary>
        public float SubmitScore
        {
            get
            {
                return this._submitscore;
            }
            set
            {
                this._submitscore = value;
            }
        }

        public int ShouldFill
        {
            get
            {
                return this._shouldfill;
            }
            set
            {
                this._shouldfill = value;
            }
        }

        public int FactFill
        {
            get
            {
                return this._factfill;
            }
            set
            {
                this._factfill = value;
            }
        }

        public float FillScore
        {
            get
            {
                return this._fillscore;
            }
            set
            {
                this._fillscore = value;
            }
        }

        public float FinalScore
        {
            get
            {
                return this._finalscore;
            }
            set
            {
                this._finalscore = value;
            }
        }

        public int CourseID
        {
            get
            {
                return _CourseID;
            }
            set
            {
                _CourseID = value;
            }
        }
    }
}
