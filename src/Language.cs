namespace List_Janitor
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.IO;

    /// <summary>
    /// Class Language.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// The current language
        /// </summary>
        private Lang _currentLanguage;

        /// <summary>
        /// The language json code
        /// </summary>
        private string _langJson;

        /// <summary>
        /// The terms
        /// </summary>
        private object _terms;

        /// <summary>
        /// Defines the Lang.
        /// </summary>
        public enum Lang
        {
            /// <summary>
            /// English
            /// </summary>
            en = 1,

            /// <summary>
            /// Spanish
            /// </summary>
            es = 2,

            /// <summary>
            /// Deutche
            /// </summary>
            de = 3,

            /// <summary>
            /// Hindi
            /// </summary>
            hi = 4
        }

        /// <summary>
        /// Gets the current language.
        /// </summary>
        /// <value>The current language.</value>
        public Lang CurrentLanguage
        {
            get { return _currentLanguage; }
        }

        /// <summary>
        /// Gets the terms.
        /// </summary>
        /// <value>The terms.</value>
        public dynamic Terms
        {
            get { return _terms; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Language"/> class.
        /// </summary>
        /// <param name="lng">The lng.</param>
        public Language(Lang lng)
        {
            _currentLanguage = lng;
            // The file is found by the enum member's name. For example, Lang.es reads "<languages
            // path>es\es.json", so renaming a member changes the file that is looked up.
            string langfile = Globals.GetAppPath() + Globals.LANGUAGES_PATH + lng.ToString() + @"\" + lng.ToString() + ".json";
            // A missing or unreadable file throws out of the constructor. There is no fallback
            // language.
            _langJson = File.ReadAllText(langfile);
            // Members read through Terms resolve at run time against the JSON keys, so a
            // misspelled term compiles and fails only when it is used.
            _terms = JObject.Parse(_langJson);
        }
    }
}
