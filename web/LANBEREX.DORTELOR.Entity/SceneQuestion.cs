/*
 * Holds one multiple-choice question tied to a scene: the question text, four options A to D, the
 * answer, the adding user and the date added, plus scene and user names for display. Unlike most
 * entity classes here it carries no [Serializable] attribute. Nothing is validated, so Answer is
 * not checked against the options and any member may be null.
 */
namespace LANBEREX.DORTELOR.Entity
{
    using System;
    /// <summary>
    /// 情景与题库model
    /// </summary>
    public class SceneQuestion
    {
        /// <summary>
        /// Question key, 0 until assigned.
        /// </summary>
        private int _scenequestionid;
        private int _userid;
        private int _SceneID;
        /// <summary>
        /// Non-nullable DateTime, so an unset add date reads DateTime.MinValue.
        /// </summary>
        private DateTime _adddate;
        private string _question;
        /// <summary>
        /// Exactly four option fields; a question with fewer choices leaves the rest null and one
        /// with more cannot be held.
        /// </summary>
        private string _optiona;
        private string _optionb;
        private string _optionc;
        private string _optiond;
        /// <summary>
        /// Answer is free text; the class does not tie it to a letter or to one of OptionA to
        /// OptionD.
        /// </summary>
        private string _answer;
        /// <summary>
        /// SceneName and UserName are display text beside SceneID and UserID; setting an ID does
        /// not change them.
        /// </summary>
        private string _sceneName;
        private string _UserName;

        /// <summary>
        /// Empty constructor; IDs start at 0 and every string at null.
        /// </summary>
        public SceneQuestion()
        {
        }

        public int SceneQuestionID
        {
            get
            {
                return this._scenequestionid;
            }
            set
            {
                this._scenequestionid = value;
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

        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                this._UserName = value;
            }
        }

        public string SceneName
        {
            get
            {
                return this._sceneName;
            }
            set
            {
                this._sceneName = value;
            }
        }

        public int SceneID
        {
            get
            {
                return this._SceneID;
            }
            set
            {
                this._SceneID = value;
            }
        }

        public DateTime AddDate
        {
            get
            {
                return this._adddate;
            }
            set
            {
                this._adddate = value;
            }
        }

        public string Question
        {
            get
            {
                return this._question;
            }
            set
            {
                this._question = value;
            }
        }

        public string OptionA
        {
            get
            {
                return this._optiona;
            }
            set
            {
                this._optiona = value;
            }
        }

        public string OptionB
        {
            get
            {
                return this._optionb;
            }
            set
            {
                this._optionb = value;
            }
        }

        public string OptionC
        {
            get
            {
                return this._optionc;
            }
            set
            {
                this._optionc = value;
            }
        }

        public string OptionD
        {
            get
            {
                return this._optiond;
            }
            set
            {
                this._optiond = value;
            }
        }

        public string Answer
        {
            get
            {
                return this._answer;
            }
            set
            {
                this._answer = value;
            }
        }
    }
}
