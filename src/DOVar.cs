using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using UpControlLib;
using UPVerify;
using UPRes;


namespace UPTX
{
    /// <summary>
    /// Basisobjekt für alle DO-Variablen
    /// </summary>
    [Serializable]
    public abstract class DOVarObject : TopoObject
    {
        /// <summary>
        /// Onjektbasis für DOVar-Objekts
        /// </summary>
        protected DOVarObject() : base()
        {
        }
    }

    /// <summary>
    /// DO Variable eines Verteilers mit gesetzten Buchstaben (SEV Variable)
    /// </summary>
    [Serializable]
    [XmlRootAttribute("dovar")]
    [DebuggerDisplay("{this.GetType()} Name={Name}")]
    public class DOVar : DOVarObject, IDataGridViewRowAdapter
    {
        ///<summary>
        /// DOType der SEV-Variable
        ///</summary>
        protected DOTYPE _doType;
        ///<summary>
        /// SEV-Nummer (ASCII-255)
        ///</summary>
        protected ushort? _donr;
        ///<summary>
        /// SEV-Bezeichnung
        ///</summary>
        protected string _doname;
        ///<summary>
        /// SEV-Beschreibung (Nur Anzeige)
        ///</summary>
        protected string _doDesc;
        /// <summary>
        /// Diese Liste beinhaltet die zuletzt zugewiesenen
        /// Namen für DOVariablen im aktuellen Dokument
        /// und wird genutzt um Variablennamenänderungen im Programm
        /// umzusetzen
        /// </summary>
        [NonSerialized]
        private List<string> _lastNames = new List<string>();


        /// <summary>
        /// Leerer Konstruktor
        /// für SerializerAccess generell immer vorhanden halten.
        /// </summary>
        public DOVar()
        {
        }
        /// <summary>
        /// Neue DOVariable mit Namen
        /// </summary>
        /// <param name="name"></param>
        public DOVar(string name)
            : this()
        {
            if (!string.IsNullOrEmpty(name))
                Name = name;
        }
        /// <summary>
        /// DOVAR Objekt mit allen Attributern
        /// </summary>
        /// <param name="var">VP von DO</param>
        /// <param name="num">DO, SEV-Nr</param>
        /// <param name="name">SEV, Name</param>
        /// <param name="desc">SEV, Beschreibung</param>
        public DOVar(string var, ushort? num, string name, string desc)
            : this(var)
        {
            // The fields are set directly, bypassing the DOType/DONr setters, so the
            // type-dependent number rule is not applied here and the type keeps its default value.
            _doDesc = desc;
            _donr = num;
            _doname = name;
        }
        /// <summary>
        /// Variablenname im Katalog
        /// </summary>
        [XmlAttribute("var")]
        public virtual string DOVarName { get { return Name; } set { Name = value; } }
        /// <summary>
        /// VP von DO
        /// </summary>
        [XmlIgnore]
        public override string Name { get { return base.Name; } set { if (!string.IsNullOrEmpty(base.Name)) { LastNames.Add(base.Name); } base.Name = value; } }
        /// <summary>
        /// Liste von letzten Variablennamen
        /// der Ursprung des Namens, und somit des Objekts,
        /// kann anhand von der letzten Namensliste nachvollzogen
        /// werden, was der Synchronisation von mehreren EV-Objekten
        /// dient anhand eines Namens.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public List<string> LastNames
        {
            // The list is created lazily because the field is NonSerialized and is null after
            // binary deserialization, since field initializers do not run then.
            get { if (_lastNames == null) _lastNames = new List<string>(); return _lastNames; }
        }

        /// <summary>
        /// DO-Type Nummer (Bei SEV gesetzt)
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public virtual DOTYPE DOType
        {
            get { return _doType; }
            set
            {
                _doType = value;
                // Setting the type also adjusts the number: types 0..9 force DONr to 1, while for
                // higher types a number of exactly 1 is cleared to null and any other number is
                // kept. Assigning DOType after DONr therefore can overwrite the number just set.
                if ((uint)_doType <= (uint)DOTYPE.STORE)
                    DONr = 1;// Grundeinstellung SEV
                else
                    if (DONr == 1)
                    DONr = null;// Externe - nicht IN
            }
        }
        /// <summary>
        /// DO-Type XML-getter/setter (Bei SEV gesetzt)
        /// </summary>
        [XmlAttribute("type"), Browsable(false)]
        public uint DOTypeXML { get { return (uint)_doType; } set { _doType = (DOTYPE)value; } }
        /// <summary>
        /// ASCII-255, Objektnr.
        /// </summary>
        [XmlIgnore]
        public virtual ushort? DONr { get { return _donr; } set { _donr = value; } }
        /// <summary>
        /// DO-Nummer XML-getter/setter (Bei SEV gesetzt)
        /// </summary>
        [XmlAttribute("nr")]
        [Browsable(false)]
        public virtual ushort DONrXML
        {
            // A null number is written as 0; DONrXMLSpecified then omits the attribute, so null
            // round-trips as a missing "nr".
            get { return _donr ?? 0; }
            // Reading back always yields a non-null value; an attribute explicitly stored as 0
            // becomes DONr = 0, not null.
            set { DONr = value; }
        }
        /// <summary>
        /// Setzt die XML-Ausgabe des Attributes auf die nötigen vorraussetzungen
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool DONrXMLSpecified { get { return DONrXML != 0; } }
        /// <summary>
        /// SEV-Name z.B. Ultraperformance
        /// </summary>
        [XmlAttribute("name")]
        public virtual string DOName { get { return _doname; } set { _doname = value; } }
        /// <summary>
        /// SEV-Beschreibung
        /// </summary>
        [XmlAttribute("desc"),
        Browsable(false),
        UpPropertyOrder(7)]
        public virtual string DODesc { get { return _doDesc; } set { _doDesc = value; } }
        /// <summary>
        /// gibt den Referenz auf das Parent Object (DOVarLib, TSLib, IOLib) zurück.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public DOVarLib ParentLib { get { return ParentObject as DOVarLib; } set { ParentObject = value; } }

        /// <summary>
        /// Clont das DOVar Objekt
        /// </summary>
        /// <returns>das gecloneste Element oder null wenn nicht umsetzbar</returns>
        public DOVar Clone()
        {
            return base.Clone() as DOVar;
        }
        /// <summary>
        /// Verändert den Namen dieser Variable;
        /// alte werden in LastNames gespeichert
        /// und können nachvollzogen werden
        /// </summary>
        /// <param name="name">Name</param>
        public virtual void Rename(string name)
        {
            Name = name;
        }
        /// <summary>
        /// Vergleicht den Namen zwischen Objekten
        /// </summary>
        /// <param name="var">Object das verglichen wird</param>
        /// <returns>true wenn Gleicher Name false wenn ungleich oder null</returns>
        public bool NameEquals(DOVar var)
        {
            // Ordinal, case-sensitive comparison; the lookups in DOVarList compare
            // case-insensitively, so "Abc" and "ABC" count as equal there but not here.
            return var != null && string.Compare(Name, var.Name) == 0;
        }
        /// <summary>
        /// Vergleicht die Eigenschaften zweier Objekte
        /// </summary>
        /// <param name="var">Object mit dem verglichen wird</param>
        /// <returns>true bei Gleichheit, false und null</returns>
        public virtual bool PropsEquals(DOVar var)
        {
            // DODesc is not part of the comparison, so a change in description alone is not
            // detected by Update.
            if (var != null && _doType == var.DOType && _doname == var.DOName
                && _donr == var.DONr)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Honoriert den Updatebefehl von einem DOVar-Objekt
        /// </summary>
        /// <param name="var">das Zielobjekt</param>
        /// <returns>ob was geupdated wurde</returns>
        public virtual bool Update(DOVar var)
        {
            if (var != null)
            {
                // Update copies only when the name or a compared property differs; a
                // description-only difference leaves the object unchanged and returns false.
                bool changes = (!NameEquals(var) || !PropsEquals(var));
                if (changes)
                {
                    Name = var.Name;
                    // DOType is assigned before DONr, so its setter cannot replace the copied number.
                    DOType = var.DOType;
                    DONr = var.DONr;
                    DOName = var.DOName;
                    DODesc = var.DODesc;
                    SetModified();
                }
                return changes;
            }
            return false;
        }
        /// <summary>
        /// Prüft die Datenobjekt-Variable auf Einhaltung der Regeln
        /// </summary>
        /// <returns>Fehler,Warnungsliste</returns>
        public virtual List<VerifyResult> Verify()
        {
            List<VerifyResult> ret = new List<VerifyResult>();
            if (string.IsNullOrEmpty(Name))
                ret.Add(new VerifyResult(VERIFY_LEVEL.ERROR, VERIFY_CODE.V2_DOVAR_NAME, StringsUPT.VerifyDOVarMsg,
                    StringsUPT.VerifyDOVarMin, this));
            else
                if (!IsValideVarName(Name))
                ret.Add(new VerifyResult(VERIFY_LEVEL.ERROR, VERIFY_CODE.V2_DOVAR_NAME, StringsUPT.VerifyDOVarMsg,
                    StringsUPT.VerifyDOVarInvalideInfoFormat(Name), this));
            // The limit of 25 matches the maximum length enforced for the variable name in
            // IsValideVarName.
            if (DOName != null && DOName.Length > 25)
                ret.Add(new VerifyResult(VERIFY_LEVEL.ERROR, VERIFY_CODE.V2_DOVAR_DONAME_LIMIT, StringsUPT.VerifyDONameMsg,
                    StringsUPT.VerifyDONameMaxInfoFormat(DOName), this));
            if (DOName != null && (DOName.StartsWith(" ") || DOName.EndsWith(" ")))
                ret.Add(new VerifyResult(VERIFY_LEVEL.WARNING, VERIFY_CODE.V2_DOVAR_DONAME_SPACE, StringsUPT.VerifyDONameStartsEndsBlankMsg,
                    StringsUPT.VerifyDONameStartsEndsBlankInfoFormat(DOName), this));
            if (DOType == 0)
                ret.Add(new VerifyResult(VERIFY_LEVEL.ERROR, VERIFY_CODE.V2_DOVAR_DOTYPE_MISSING_VALUE, StringsUPT.VerifyDOTypeMsg,
                    StringsUPT.VerifyDOTypeMissingInfo, this));
            if (DOType != DOTYPE.CULINK)
                if (DONr != null && (DONr < 1 || DONr > 54)
                    && DONr != 61 && DONr != 62)
                    ret.Add(new VerifyResult(VERIFY_LEVEL.ERROR, VERIFY_CODE.V2_DOVAR_DONR_LIMIT_RANGE, StringsUPT.VerifyDONrMsg,
                      StringsUPT.VerifyDONrRangeOldInfo, this));
            return ret;
        }
        /// <summary>
        /// Verändert den Object-Status auf Modified=true;
        /// </summary>
        public override void SetModified()
        {
            base.SetModified();
        }
        /// <summary>
        /// Verändert den Object-Status auf Modified=false;
        /// </summary>
        public override void ResetModified()
        {
            // Base reset runs only when the modified flag is set, so resetting an unmodified
            // object has no further effect.
            if (_modified)
                base.ResetModified();
        }
        /// <summary>
        /// Setzt die Referenzen zu den übergeordneten Objekten der DOVar-Klasse
        /// </summary>
        public override void SetParents()
        {
        }
        /// <summary>
        /// Prüft ob der Variablenname "varname" der SEV nach valide ist
        /// </summary>
        /// <param name="varname">zu prüfender Name</param>
        /// <returns>true wenn ok. Ansonsten false</returns>
        public static bool IsValideVarName(string varname)
        {
            // The pattern needs at least two characters, a letter or underscore first, then
            // letters, digits or underscores; case is ignored. "A" fails, "A1" passes, and at most
            // 25 characters are allowed.
            if (varname != null && Regex.IsMatch(varname, @"^[A-Z_][0-9A-Z_]+$", RegexOptions.IgnoreCase)
                && varname.Length <= 25)
            {
                return true;
            }
            return false;
        }
        #region -------------------- IDataGridViewRowAdapter ------------------
        [XmlIgnore, Browsable(false)]
        public VIEW_ITEM_SHAPE_MASKS SHAPE { get { return 0; } set { } }
        /// <summary>
        /// Getter liefert die Datendarstellungsarten für die Felder
        /// Implementation nach IDataGridViewRowAdapter
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public virtual Type[] CellTypes
        {
            get
            {
                // The nine entries are positional and must stay aligned with CellObjects,
                // CellStyles, CellReadOnlyStates and ComboCellsItems, which are all indexed by
                // column 0..8.
                return new Type[] {
                        typeof(Image),typeof(string),typeof(DOTYPE),typeof(ushort?)
                      , typeof(string), typeof(string),typeof(string),typeof(bool),typeof(Image)
                      };
            }
        }
        /// <summary>
        /// Getter liefert die Datenfelder einer Row
        /// Implementation nach IDataGridViewRowAdapter
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public virtual object[] CellObjects
        {
            get
            {
                return new object[] {
              Images.DOWITHOUTDATA, Name, DOType, DONr, DOName, null, DODesc, false, null
            };
            }
        }
        /// <summary>
        /// Getter des Tags jeder Zelle
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public object[] CellTags { get { return null; } }
        /// <summary>
        /// Getter liefert die Styles der Reihenzellen
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public virtual DataGridViewCellStyle[] CellStyles
        {
            get
            {
                DataGridViewCellStyle[] cs = new DataGridViewCellStyle[9];
                // The row is shown as read-only when the owning handler is a reference that is not
                // in edit mode; every null link in the chain counts as not a reference.
                bool isref = (ParentLib != null && ParentLib.ParentHandler != null && ParentLib.ParentHandler.IsRef && !ParentLib.ParentHandler.RefLoader.EditMode);
                for (int i = 0; i < cs.Length; i++)
                {
                    cs[i] = new DataGridViewCellStyle();
                    cs[i].Font = new Font("Microsoft Sans Serif", 8F);
                    cs[i].BackColor = (isref) ? UPColors.BackReadOnly : UPColors.BackNormal;
                    cs[i].Padding = new Padding(0, 2, 0, 0);
                    cs[i].Alignment = DataGridViewContentAlignment.TopLeft;
                }
                // Column 3 (number) is greyed when the type is CULINK, or when CU, NCU or NX has
                // number 1, mirroring CellReadOnlyStates so that colour and editability agree.
                if (!isref)
                    cs[3].BackColor = (DOType == DOTYPE.CULINK) ? UPColors.BackReadOnly : (DOType == DOTYPE.CU || DOType == DOTYPE.NCU || DOType == DOTYPE.NX) &&
                                                                DONr == 1 ? UPColors.BackReadOnly : UPColors.BackNormal;
                cs[3].ForeColor = (DOType == DOTYPE.CULINK) ? UPColors.Specialize : SystemColors.WindowText;
                cs[3].Alignment = DataGridViewContentAlignment.TopRight;
                cs[7].BackColor = cs[8].BackColor = UPColors.BackReadOnly;
                cs[8].Alignment = DataGridViewContentAlignment.MiddleCenter;
                return cs;
            }
        }
        /// <summary>
        /// Getter liefert den Standard Style der Zeile
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public DataGridViewCellStyle RowDefaultCellStyle { get { return null; } }
        /// <summary>
        /// Getter für den setting ReadOnly-Eigenschaften der Zeileneinträge
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool RowReadOnlyState { get { return false; } }
        /// <summary>
        /// Getter für den setting ReadOnly-Eigenschaften der Reihenzellen
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public virtual bool[] CellReadOnlyStates
        {
            get
            {
                // Columns 0, 7 and 8 are always read-only; column 3 follows the same type/number
                // rule as its background colour.
                bool[] states = new bool[] { true, false, false, false, false, false, false, true, true };
                states[3] = (_doType == DOTYPE.CULINK) ? true : (_doType == DOTYPE.CU || _doType == DOTYPE.NCU || _doType == DOTYPE.NX) &&
                                                                DONr == 1;
                return states;
            }
        }
        /// <summary>
        /// Getter/Setter der Sichtbarkeit von Row
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public bool RowVisible { get { return true; } set { } }
        /// <summary>
        /// Getter liefert die RowHeaderText-Eigenschaft der Zeile
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string RowHeaderText { get { return null; } }
        /// <summary>
        /// Getter liefert die Datenarrays der Comboboxen
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public virtual object[][] ComboCellsItems
        {
            get
            {
                List<object> t = new List<object>();
                foreach (DOTYPE tcs in Enum.GetValues(typeof(DOTYPE)))
                    t.Add(tcs);
                // Only column 2 (type) gets combo items, holding every DOTYPE value in enum order.
                return new object[][] { null, null, t.ToArray(), null, null, null, null, null, null };
            }
        }
        /// <summary>
        /// Getter liefert den RowErrorText
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string RowErrorText { get { return null; } }
        /// <summary>
        /// Getter nachdem die Zeilenhöhe gesetzt werden soll (DividerHeight-Eigenschaft)
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public int? RowDividerHeight { get { return null; } }
        /// <summary>
        /// Getter liefert den Zeilenzellenfehlertext
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string[] CellErrorTexts { get { return null; } }
        /// <summary>
        /// Getter liefert die Zellen-DisplayStyle (Combos) - Anzeigemodus
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public DataGridViewComboBoxDisplayStyle[] ComboCellsDisplayStyle { get { return null; } }
        #endregion
        // Misc -----------------------------------------------------------------------------
        /// <summary>
        /// Formatliste für Ein-Ausschneiden-Funktionen für Windwos-Integration
        /// </summary>
        public static readonly DataFormats.Format Format = DataFormats.GetFormat(typeof(DOVar).FullName);
        /// <summary>
        /// Konvertiert die Enumwerten bei DO-Typ-Variablen.
        /// Dies dient zur Kompatibilität mit V2.pc493_2
        /// und den Files wo bei DOVars-Variablen DO-Typen verwendet wurden.
        /// Dies wurde schließlich abgelegt.
        /// </summary>
        /// <param name="xmlDoc"></param>
        public static void ConvertDOType(System.Xml.XmlDocument xmlDoc)
        {
            // This must run on the raw XML before deserialization, since DOTypeXML expects a uint
            // in the "type" attribute.
            var elements = xmlDoc.GetElementsByTagName("dovar");
            foreach (System.Xml.XmlElement element in elements)
            {
                var typeAttr = element.Attributes["type"];
                uint ntype;
                DOTYPE dotype;
                if (typeAttr != null)
                {
                    // Only non-numeric values are converted: an enum name such as a DOTYPE member
                    // is replaced by its numeric value. Numeric values and unknown names are left
                    // as they are.
                    if (!uint.TryParse(typeAttr.Value, out ntype))
                    {
                        if (Enum.TryParse<DOTYPE>(typeAttr.Value, out dotype))
                        {
                            element.Attributes["type"].Value = ((uint)dotype).ToString();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Bibliothek für SEV-Variablen-Objekte.
    /// Enthällt spezielle Methoden.
    /// </summary>
    [Serializable]
    public class DOVarList : List<DOVar>
    {
        /// <summary>
        /// Privates Eventhandling
        /// </summary>
        [NonSerialized]
        private EventHandler _notifyUpdateUI;

        public object SyncRoot => ((System.Collections.ICollection)this).SyncRoot;

        /// <summary>
        /// Prüft ob eine Variable mit diesem Namen innerhalb der Bibliothek vorhanden ist.
        /// </summary>
        public bool ContainsVar(string varname)
        {
            // A temporary DOVar is built only to carry the name; a null or empty name leaves Name
            // unset.
            return ContainsVar(new DOVar(varname));
        }
        /// <summary>
        /// Prüft ob eine Variable innerhalb der Bibliothek vorhanden ist.
        /// Der Vergleich erfolgt anhand der Variablennamen.
        /// </summary>
        /// <param name="var">die zu prüfende Variable</param>
        /// <returns>true wenn die Bibliothek die Variable enthällt. false bei keine Gleichheit oder null</returns>
        public bool ContainsVar(DOVar var)
        {
            return var != null && Exists(delegate (DOVar libvar)
            {
                // The object passed in is excluded through Equals, so a variable already in the
                // list does not match itself; this finds other variables with the same name,
                // ignoring case.
                return (!libvar.Equals(var) && String.Compare(libvar.Name, var.Name, true) == 0);
            });
        }
        /// <summary>
        /// Eine Variable anhand des Namens lokalisieren.
        /// </summary>
        /// <param name="varName">Variablenname (DOVAR)</param>
        /// <returns>das gefundene Objekt oder null</returns>
        public DOVar GetVarByVarName(string varName)
        {
            return GetVarByVarName(new DOVar(varName));
        }
        /// <summary>
        /// Eine Variable anhand des Namens lokalisieren.
        /// </summary>
        /// <param name="var">Variablenname (DOVAR)</param>
        /// <returns>das gefundene Objekt oder null</returns>
        public DOVar GetVarByVarName(DOVar var)
        {
            if (var != null)
            {
                return this.Find(delegate (DOVar libvar)
                {
                    return (String.Compare(libvar.Name, var.Name, true) == 0);
                });
            }
            else
                return null;
        }

        #region --------- Events ---------
        /// <summary>
        /// Tritt auf, wenn an das UI eine Anforderung zum Update gestellt wird.
        /// </summary>
        [Description("Tritt auf, wenn an das UI eine Anforderung zum Update gestellt wird.")]
        public event EventHandler NotifyUpdateUI
        {
            // private Proberty _notifyUpdateUI event helper
            add { _notifyUpdateUI += value; }
            remove { _notifyUpdateUI -= value; }
        }

        /// <summary>
        /// Methode zum Auslösen des "NofifyUpdateUI"-Events
        /// </summary>
        /// <param name="e">Argument</param>
        protected void OnNotifyUpdateUI(EventArgs e)
        {
            if (_notifyUpdateUI != null)
                _notifyUpdateUI(this, e);
        }
        #endregion

        /// <summary>
        /// Fügt eine Variable der Bibliothek hinzu.
        /// </summary>
        /// <param name="var">die Variable</param>
        public void Add(DOVar var)
        {
            base.Add(var);
        }
        // --------------- DONrComparer --------------------------------
        /// <summary>
        /// Vergleiche die DO-Nummern zweier DOVariablen
        /// </summary>
        public class DONrComparer : IComparer<DOVar>
        {
            /// <summary>
            /// Vergleicht die DO-Nummern von zwei DOVariablen
            /// </summary>
            /// <param name="x">Objekt A</param>
            /// <param name="y">Objekt B</param>
            /// <returns>1 wenn A > B, -1 wenn A < B, ansonsten 0</returns>
            public int Compare(DOVar x, DOVar y)
            {
                // The result is the difference of the numbers, for example 5 and 3 give 2, not 1.
                // A missing number counts as 0, as in the file, so such variables sort first; null x
                // throws.
                if (x.Equals(y))
                    return 0;
                int? ix = x.DONr, iy = y.DONr;
                return (ix ?? 0) - (iy ?? 0);
            }
        }
    }
}
