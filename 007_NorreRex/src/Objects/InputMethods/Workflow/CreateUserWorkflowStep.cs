/*
 * Holds the settings of a workflow step that creates a user: a text value and a PropertyUsage
 * setting for each user field, covering two cell phones, name, address, two emails, username,
 * password, note, title and five BonId entries. GetQueuedObject flattens the base step's data plus
 * every text and usage property into a QueuedObject under keys equal to the property names, and
 * LoadFromQueuedObject reads the same keys back, so the two methods must stay in step. Copy builds
 * a new step through the copy constructor, which carries over only part of the properties. Every
 * instance reports the CreateUser process, an int data type and the short answer type
 * CreateUserWF.
 */
using System;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods.Workflow
{
    /// <summary>
    /// Marks the class for serializers that honor this attribute, which then write out the
    /// auto-property backing fields as well.
    /// </summary>
    [Serializable]
    public class CreateUserWorkflowStep: AbstractWorkflowStep
    {
        #region Members
        /// <summary>
        /// Text values for the five BonId entries; each has a matching BonIdUsage property further
        /// down and is queued under its own property name as key.
        /// </summary>
        public string PartyBonIdText { get; set; }
        public string UsernameBonIdText { get; set; }
        public string PasswordBonIdText { get; set; }
        public string UserListBonIdText { get; set; }
        public string UserGuidBonIdText { get; set; }

        /// <summary>
        /// Number, make, model and provider of the first cell phone; the Cell2 group repeats the
        /// same four fields for a second phone.
        /// </summary>
        public string Cell1NumberText { get; set; }
        public string Cell1MakeText { get; set; }
        public string Cell1ModelText { get; set; }
        public string Cell1ProviderText { get; set; }

        public string Cell2NumberText { get; set; }
        public string Cell2MakeText { get; set; }
        public string Cell2ModelText { get; set; }
        public string Cell2ProviderText { get; set; }

        public string FirstnameText { get; set; }
        public string MiddlenameText { get; set; }
        public string LastnameText { get; set; }
        public string Address1Text { get; set; }
        public string Address2Text { get; set; }
        public string CityText { get; set; }
        public string StateText { get; set; }
        public string ZipcodeText { get; set; }

        public string PrimaryEmailText { get; set; }
        public string AlternateEmailText { get; set; }

        public string PasswordText { get; set; }
        public string UsernameText { get; set; }

        public string NoteText { get; set; }
        public string TitleText { get; set; }

        /// <summary>
        /// Each PropertyUsage pairs with the Text property of the same prefix (Cell1NumberUsage
        /// with Cell1NumberText, and so on); the pairing is only by name, so a new field needs both
        /// properties plus a key in GetQueuedObject and LoadFromQueuedObject.
        /// </summary>
        public PropertyUsage Cell1NumberUsage { get; set; }
        public PropertyUsage Cell1MakeUsage { get; set; }
        public PropertyUsage Cell1ModelUsage { get; set; }
        public PropertyUsage Cell1ProviderUsage { get; set; }

        public PropertyUsage Cell2NumberUsage { get; set; }
        public PropertyUsage Cell2MakeUsage { get; set; }
        public PropertyUsage Cell2ModelUsage { get; set; }
        public PropertyUsage Cell2ProviderUsage { get; set; }

        public PropertyUsage FirstnameUsage { get; set; }
        public PropertyUsage MiddlenameUsage { get; set; }
        public PropertyUsage LastnameUsage { get; set; }
        public PropertyUsage Address1Usage { get; set; }
        public PropertyUsage Address2Usage { get; set; }
        public PropertyUsage CityUsage { get; set; }
        public PropertyUsage StateUsage { get; set; }
        public PropertyUsage ZipcodeUsage { get; set; }

        public PropertyUsage PrimaryEmailUsage { get; set; }
        public PropertyUsage AlternateEmailUsage { get; set; }

        public PropertyUsage PartyBonIdUsage { get; set; }
        public PropertyUsage UsernameBonIdUsage { get; set; }
        public PropertyUsage UserListBonIdUsage { get; set; }
        public PropertyUsage UserGuidBonIdUsage { get; set; }
        public PropertyUsage PasswordBonIdUsage { get; set; }

        public PropertyUsage PasswordUsage { get; set; }
        public PropertyUsage UsernameUsage { get; set; }

        public PropertyUsage NoteUsage { get; set; }
        public PropertyUsage TitleUsage { get; set; }

        /// <summary>
        /// Get-only override fixed to CreateUser, so loading data never changes which process the
        /// step reports.
        /// </summary>
        public override WorkflowProcess WorkflowProcess
        {
            get { return WorkflowProcess.CreateUser; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every property at its type default, so all text properties start as null.
        /// </summary>
        public CreateUserWorkflowStep() { }


        /// <summary>
        /// Copy constructor behind Copy: it takes TimeoutDuration and the cell, address, BonId,
        /// title and note texts from source; the first, middle and last name, email, username and
        /// password texts and all usage properties are not copied and keep their defaults. A null
        /// source throws NullReferenceException at the first read of it.
        /// </summary>
        public CreateUserWorkflowStep(CreateUserWorkflowStep source)
        {
            // The copy gets Guid.Empty instead of the source's Guid, so it does not carry the
            // original's identity value.
            Guid = Guid.Empty;
            TimeoutDuration = source.TimeoutDuration;

            Cell1NumberText = source.Cell1NumberText;
            Cell1MakeText = source.Cell1MakeText;
            Cell1ModelText = source.Cell1ModelText;
            Cell1ProviderText = source.Cell1ProviderText;

            Cell2NumberText = source.Cell2NumberText;
            Cell2MakeText = source.Cell2MakeText;
            Cell2ModelText = source.Cell2ModelText;
            Cell2ProviderText = source.Cell2ProviderText;

            Address1Text = source.Address1Text;
            Address2Text = source.Address2Text;
            CityText = source.CityText;
            StateText = source.StateText;
            ZipcodeText = source.ZipcodeText;

            PartyBonIdText = source.PartyBonIdText;
            UsernameBonIdText = source.UsernameBonIdText;
            PasswordBonIdText = source.PasswordBonIdText;
            UserListBonIdText = source.UserListBonIdText;
            UserGuidBonIdText = source.UserGuidBonIdText;

            TitleText = source.TitleText;
            NoteText = source.NoteText;
        }
        #endregion

        #region Interface Definitions
        /// <summary>
        /// Returns a new step built by the copy constructor, so the result holds only the
        /// properties that constructor copies.
        /// </summary>
        public override AbstractInputMethod Copy()
        {
            return new CreateUserWorkflowStep(this);
        }

        /// <summary>
        /// Reports int as the step's data type, wrapping typeof(int) in a new BiomeType on every
        /// read.
        /// </summary>
        public override BiomeType DataType
        {
            get
            {
                return new BiomeType(typeof(int));
            }
        }

        /// <summary>
        /// Constant tag returned unchanged on every read.
        /// </summary>
        public override string ShortAnswerType
        {
            get
            {
                return "CreateUserWF";
            }
        }

        /// <summary>
        /// Starts from the base class's QueuedObject and adds one entry per text and usage
        /// property, keyed by the property name; LoadFromQueuedObject reads these exact keys, so a
        /// key renamed here must be renamed there too.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            var queueObject = base.GetQueuedObject();

            // Stores GetType(), the actual runtime type, so an instance of a subclass is recorded
            // under its own type rather than this class.
            queueObject.SetTypeName(GetType());

            // Text values are passed to Add exactly as they are, including null for any text that
            // was never set.
            queueObject.Add("Cell1NumberText", Cell1NumberText);
            queueObject.Add("Cell1MakeText", Cell1MakeText);
            queueObject.Add("Cell1ModelText", Cell1ModelText);
            queueObject.Add("Cell1ProviderText", Cell1ProviderText);

            queueObject.Add("Cell2NumberText", Cell2NumberText);
            queueObject.Add("Cell2MakeText", Cell2MakeText);
            queueObject.Add("Cell2ModelText", Cell2ModelText);
            queueObject.Add("Cell2ProviderText", Cell2ProviderText);

            queueObject.Add("FirstnameText", FirstnameText);
            queueObject.Add("MiddlenameText", MiddlenameText);
            queueObject.Add("LastnameText", LastnameText);
            queueObject.Add("Address1Text", Address1Text);
            queueObject.Add("Address2Text", Address2Text);
            queueObject.Add("CityText", CityText);
            queueObject.Add("StateText", StateText);
            queueObject.Add("ZipcodeText", ZipcodeText);
            queueObject.Add("PrimaryEmailText", PrimaryEmailText);
            queueObject.Add("AlternateEmailText", AlternateEmailText);

            // Usage values are added as PropertyUsage objects; LoadFromQueuedObject reads them
            // back with GetObject<PropertyUsage> rather than GetString.
            queueObject.Add("Cell1NumberUsage", Cell1NumberUsage);
            queueObject.Add("Cell1MakeUsage", Cell1MakeUsage);
            queueObject.Add("Cell1ModelUsage", Cell1ModelUsage);
            queueObject.Add("Cell1ProviderUsage", Cell1ProviderUsage);

            queueObject.Add("Cell2NumberUsage", Cell2NumberUsage);
            queueObject.Add("Cell2MakeUsage", Cell2MakeUsage);
            queueObject.Add("Cell2ModelUsage", Cell2ModelUsage);
            queueObject.Add("Cell2ProviderUsage", Cell2ProviderUsage);

            queueObject.Add("FirstnameUsage", FirstnameUsage);
            queueObject.Add("MiddlenameUsage", MiddlenameUsage);
            queueObject.Add("LastnameUsage", LastnameUsage);
            queueObject.Add("Address1Usage", Address1Usage);
            queueObject.Add("Address2Usage", Address2Usage);
            queueObject.Add("CityUsage", CityUsage);
            queueObject.Add("StateUsage", StateUsage);
            queueObject.Add("ZipcodeUsage", ZipcodeUsage);
            queueObject.Add("PrimaryEmailUsage", PrimaryEmailUsage);
            queueObject.Add("AlternateEmailUsage", AlternateEmailUsage);
            
            queueObject.Add("PartyBonIdText", PartyBonIdText);
            queueObject.Add("UsernameBonIdText", UsernameBonIdText);
            queueObject.Add("UserListBonIdText", UserListBonIdText);
            queueObject.Add("UserGuidBonIdText", UserGuidBonIdText);
            queueObject.Add("PasswordBonIdText", PasswordBonIdText);
            // PasswordText is stored the same way as every other text value, under the key
            // PasswordText.
            queueObject.Add("PasswordText", PasswordText);
            queueObject.Add("UsernameText", UsernameText);
            queueObject.Add("NoteText", NoteText);
            queueObject.Add("TitleText", TitleText);

            queueObject.Add("PartyBonIdUsage", PartyBonIdUsage);
            queueObject.Add("UsernameBonIdUsage", UsernameBonIdUsage);
            queueObject.Add("UserListBonIdUsage", UserListBonIdUsage);
            queueObject.Add("UserGuidBonIdUsage", UserGuidBonIdUsage);
            queueObject.Add("PasswordBonIdUsage", PasswordBonIdUsage);
            queueObject.Add("PasswordUsage", PasswordUsage);
            queueObject.Add("UsernameUsage", UsernameUsage);
            queueObject.Add("NoteUsage", NoteUsage);
            queueObject.Add("TitleUsage", TitleUsage);

            // Returns the same instance created by the base call, now holding this class's entries
            // as well.
            return queueObject;
        }

        /// <summary>
        /// Restores a step from a QueuedObject: the base class restores its own data first, then
        /// each text property is read with GetString and each usage property with
        /// GetObject&lt;PropertyUsage&gt;, using the keys GetQueuedObject wrote.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);

            // Text reads are not guarded: if GetString throws for a key, the exception leaves the
            // method and none of the usage properties below are loaded.
            Cell1NumberText = queuedObject.GetString("Cell1NumberText");
            Cell1MakeText = queuedObject.GetString("Cell1MakeText");
            Cell1ModelText = queuedObject.GetString("Cell1ModelText");
            Cell1ProviderText = queuedObject.GetString("Cell1ProviderText");

            Cell2NumberText = queuedObject.GetString("Cell2NumberText");
            Cell2MakeText = queuedObject.GetString("Cell2MakeText");
            Cell2ModelText = queuedObject.GetString("Cell2ModelText");
            Cell2ProviderText = queuedObject.GetString("Cell2ProviderText");

            FirstnameText = queuedObject.GetString("FirstnameText");
            MiddlenameText = queuedObject.GetString("MiddlenameText");
            LastnameText = queuedObject.GetString("LastnameText");
            Address1Text = queuedObject.GetString("Address1Text");
            Address2Text = queuedObject.GetString("Address2Text");
            CityText = queuedObject.GetString("CityText");
            StateText = queuedObject.GetString("StateText");
            ZipcodeText = queuedObject.GetString("ZipcodeText");

            PrimaryEmailText = queuedObject.GetString("PrimaryEmailText");
            AlternateEmailText = queuedObject.GetString("AlternateEmailText");

            PartyBonIdText = queuedObject.GetString("PartyBonIdText");
            UsernameBonIdText = queuedObject.GetString("UsernameBonIdText");
            UserListBonIdText = queuedObject.GetString("UserListBonIdText");
            UserGuidBonIdText = queuedObject.GetString("UserGuidBonIdText");
            PasswordBonIdText = queuedObject.GetString("PasswordBonIdText");
            PasswordText = queuedObject.GetString("PasswordText");
            UsernameText = queuedObject.GetString("UsernameText");
            NoteText = queuedObject.GetString("NoteText");
            TitleText = queuedObject.GetString("TitleText");

            // Each usage read sits in its own try/catch that discards any exception, so a missing
            // or unreadable entry leaves that property at the value it had before the call and the
            // remaining reads still run; for example, if reading UsernameUsage throws, NoteUsage
            // and TitleUsage are still read.
            try
            {
                Cell1NumberUsage = queuedObject.GetObject<PropertyUsage>("Cell1NumberUsage");
            }
            catch(Exception){}
            try
            {
                Cell1MakeUsage = queuedObject.GetObject<PropertyUsage>("Cell1MakeUsage");
            }
            catch (Exception) { }
            try
            {
                Cell1ModelUsage = queuedObject.GetObject<PropertyUsage>("Cell1ModelUsage");
            }
            catch (Exception) { }
            try
            {
                Cell1ProviderUsage = queuedObject.GetObject<PropertyUsage>("Cell1ProviderUsage");
            }
            catch (Exception) { }

            try
            {
                Cell2NumberUsage = queuedObject.GetObject<PropertyUsage>("Cell2NumberUsage");
            }
            catch (Exception) { }
            try
            {
                Cell2MakeUsage = queuedObject.GetObject<PropertyUsage>("Cell2MakeUsage");
            }
            catch (Exception) { }
            try
            {
                Cell2ModelUsage = queuedObject.GetObject<PropertyUsage>("Cell2ModelUsage");
            }
            catch (Exception) { }
            try
            {
                Cell2ProviderUsage = queuedObject.GetObject<PropertyUsage>("Cell2ProviderUsage");
            }
            catch (Exception) { }

            try
            {
                FirstnameUsage = queuedObject.GetObject<PropertyUsage>("FirstnameUsage");
            }
            catch (Exception) { }
            try
            {
                MiddlenameUsage = queuedObject.GetObject<PropertyUsage>("MiddlenameUsage");
            }
            catch (Exception) { }
            try
            {
                LastnameUsage = queuedObject.GetObject<PropertyUsage>("LastnameUsage");
            }
            catch (Exception) { }
            try
            {
                Address1Usage = queuedObject.GetObject<PropertyUsage>("Address1Usage");
            }
            catch (Exception) { }
            try
            {
                Address2Usage = queuedObject.GetObject<PropertyUsage>("Address2Usage");
            }
            catch (Exception) { }
            try
            {
                CityUsage = queuedObject.GetObject<PropertyUsage>("CityUsage");
            }
            catch (Exception) { }
            try
            {
                StateUsage = queuedObject.GetObject<PropertyUsage>("StateUsage");
            }
            catch (Exception) { }
            try
            {
                ZipcodeUsage = queuedObject.GetObject<PropertyUsage>("ZipcodeUsage");
            }
            catch (Exception) { }
            try
            {
                PrimaryEmailUsage = queuedObject.GetObject<PropertyUsage>("PrimaryEmailUsage");
            }
            catch (Exception) { }
            try
            {
                AlternateEmailUsage = queuedObject.GetObject<PropertyUsage>("AlternateEmailUsage");
            }
            catch (Exception) { }

            // The BonId usages follow the same per-entry guard, so one failing BonId key does not
            // stop the others.
            try
            {
                PartyBonIdUsage = queuedObject.GetObject<PropertyUsage>("PartyBonIdUsage");
            }
            catch (Exception) { }
            try
            {
                UsernameBonIdUsage = queuedObject.GetObject<PropertyUsage>("UsernameBonIdUsage");
            }
            catch (Exception) { }
            try
            {
                UserListBonIdUsage = queuedObject.GetObject<PropertyUsage>("UserListBonIdUsage");
            }
            catch (Exception) { }
            try
            {
                UserGuidBonIdUsage = queuedObject.GetObject<PropertyUsage>("UserGuidBonIdUsage");
            }
            catch (Exception) { }
            try
            {
                PasswordBonIdUsage = queuedObject.GetObject<PropertyUsage>("PasswordBonIdUsage");
            }
            catch (Exception) { }
            try
            {
                PasswordUsage = queuedObject.GetObject<PropertyUsage>("PasswordUsage");
            }
            catch (Exception) { }
            try
            {
                UsernameUsage = queuedObject.GetObject<PropertyUsage>("UsernameUsage");
            }
            catch (Exception) { }
            try
            {
                NoteUsage = queuedObject.GetObject<PropertyUsage>("NoteUsage");
            }
            catch (Exception) { }
            try
            {
                // Last usage read; like the others, a failure here leaves TitleUsage unchanged and
                // the method returns normally.
                TitleUsage = queuedObject.GetObject<PropertyUsage>("TitleUsage");
            }
            catch (Exception) { }
        }
        #endregion
    }
}
