/*
 * Holds the user-interface text of the app as compile-time string constants, one group per screen
 * or feature: common buttons, login, register, saved passwords, add/edit form, category and
 * settings. Every key comes in three variants whose names differ only in the middle part, CN, EN
 * or MM, such as LOGIN_CN_LOGIN, LOGIN_EN_LOGIN and LOGIN_MM_LOGIN. A caller picks the variant for
 * the current language by choosing which constant to read; this class has no lookup method or
 * language state. Because these are const fields, C# copies each value into every assembly that
 * reads it, so a changed value only takes effect in callers that are recompiled.
 */
using System;

namespace SecureData
{
    /// <summary>
    /// Has only const members, which are read through the type name, as in
    /// Languages.LOGIN_EN_LOGIN, so no instance is needed to use any of them.
    /// </summary>
    public class Languages
    {
        /// <summary>
        /// Button captions shared by several screens. A new language needs a matching variant for
        /// every key in every group, or callers that build the name from the variant will have
        /// nothing to read.
        /// </summary>
        public const string COMMON_CN_MESSAGE_OK = "确人";
        public const string COMMON_EN_MESSAGE_OK = "OK";
        public const string COMMON_MM_MESSAGE_OK = "ကောင်းပါပြီ";
        public const string COMMON_CN_MESSAGE_CANCEL = "删除";
        public const string COMMON_EN_MESSAGE_CANCEL = "Cancel";
        public const string COMMON_MM_MESSAGE_CANCEL = "မလုပ်ဆောင်ပါ";

        /// <summary>
        /// Login screen text: the passcode prompt, the login button, a title for the failure dialog
        /// and two failure messages that go under that title.
        /// </summary>
        public const string LOGIN_CN_ENTER_PASS_CODE = "输入密码";
        public const string LOGIN_EN_ENTER_PASS_CODE = "Enter Passcode";
        public const string LOGIN_MM_ENTER_PASS_CODE = "ဤနေရာတွင် လျှို့ဝှက်နံပါတ် ဖြည့်ပါ";
        public const string LOGIN_CN_LOGIN = "登录";
        public const string LOGIN_EN_LOGIN = "Login";
        public const string LOGIN_MM_LOGIN = "ဝင်ရန်";
        public const string LOGIN_CN_LOGIN_FAIL_TITLE = "登录失败";
        public const string LOGIN_EN_LOGIN_FAIL_TITLE = "Login Fail";
        public const string LOGIN_MM_LOGIN_FAIL_TITLE = "စနစ်အတွင်းသို့ ဝင်ခွင့် မအောင်မြင်ပါ။";
        /// <summary>
        /// Shown under the login failure title when the passcode box is left empty; the next three
        /// constants are the message for a passcode that does not match.
        /// </summary>
        public const string LOGIN_CN_LOGIN_FAIL_EMPTY_LOGIN = "请输入密码";
        public const string LOGIN_EN_LOGIN_FAIL_EMPTY_LOGIN = "Please Enter Your Passcode!";
        public const string LOGIN_MM_LOGIN_FAIL_EMPTY_LOGIN = "ကျေးဇူးပြု၍ လျှို့ဝှက်နံပါတ် ဖြည့်သွင်းပေးပါ!";
        public const string LOGIN_CN_LOGIN_FAIL_WRONG_LOGIN = "请输入正确密码";
        public const string LOGIN_EN_LOGIN_FAIL_WRONG_LOGIN = "Please Enter Correct Passcode!";
        public const string LOGIN_MM_LOGIN_FAIL_WRONG_LOGIN = "ကျေးဇူးပြု၍ လျှို့ဝှက်နံပါတ် အမှန်ကို ဖြည့်သွင်းပေးပါ!";

        /// <summary>
        /// Names of the languages offered at registration. Each value is written in its own
        /// language rather than in the variant's language, so CN gives the Chinese name and MM
        /// gives the Myanmar name. A language picker can then list all three and each entry reads
        /// correctly whatever the current language is.
        /// </summary>
        public const string REGISTER_CN_LANGUAGE = "中文";
        public const string REGISTER_EN_LANGUAGE = "ENGLISH";
        public const string REGISTER_MM_LANGUAGE = "မြန်မာ";
        /// <summary>
        /// Prompts for the two passcode boxes on the register screen. The second box exists so the
        /// two entries can be compared, which is what the mismatch message further down reports.
        /// </summary>
        public const string REGISTER_CN_ENTER_PASS_CODE = "输入密码";
        public const string REGISTER_EN_ENTER_PASS_CODE = "Enter your Passcode";
        public const string REGISTER_MM_ENTER_PASS_CODE = "သင်၏ လျှို့ဝှက်နံပါတ် ဖြည့်သွင်းပါ";
        public const string REGISTER_CN_ENTER_CONFIRM_PASS_CODE = "确认密码";
        public const string REGISTER_EN_ENTER_CONFIRM_PASS_CODE = "Confirm your Passcode";
        public const string REGISTER_MM_ENTER_CONFIRM_PASS_CODE = "ဒုတိယအကြိမ် ဖြည့်သွင်း၍ အတည်ပြုပါ";
        public const string REGISTER_CN_REGISTER = "注册";
        public const string REGISTER_EN_REGISTER = "Register";
        public const string REGISTER_MM_REGISTER = "မှတ်ပုံတင်ရန်";
        /// <summary>
        /// Title for the registration error dialog; the empty, length, confirm-empty and mismatch
        /// messages below are the bodies that go with it.
        /// </summary>
        public const string REGISTER_CN_PASSCODE_REQ_FAIL_TITLE = "不符合密码需求";
        public const string REGISTER_EN_PASSCODE_REQ_FAIL_TITLE = "Passcode Requirement Fail";
        public const string REGISTER_MM_PASSCODE_REQ_FAIL_TITLE = "လိုအပ်ချက်မပြည့်မှီပါ";
        public const string REGISTER_CN_PASSCODE_EMPTY_ERROR = "密码不能为空";
        public const string REGISTER_EN_PASSCODE_EMPTY_ERROR = "Passcode should not be empty!";
        public const string REGISTER_MM_PASSCODE_EMPTY_ERROR = "လျှို့ဝှက်နံပါတ် သည် ဗလာ ဖြစ်ခွင့် မရှိပါ!";
        /// <summary>
        /// The minimum of 6 appears only inside the text of each variant. Nothing in this class
        /// enforces it, so changing the required length means editing all three strings by hand to
        /// keep them matching.
        /// </summary>
        public const string REGISTER_CN_PASSCODE_LENGTH_ERROR = "密码的最少长度应为6位数字";
        public const string REGISTER_EN_PASSCODE_LENGTH_ERROR = "Minimum length of passcode should be 6 digits!";
        public const string REGISTER_MM_PASSCODE_LENGTH_ERROR = "လျှို့ဝှက်နံပါတ်သည် အနည်းဆုံး ၆လုံး ဖြစ်ရပါမည်!";
        public const string REGISTER_CN_CONFIRM_PASSCODE_EMPTY_ERROR = "确认密码不能为空";
        public const string REGISTER_EN_CONFIRM_PASSCODE_EMPTY_ERROR = "Confirm passcode should not be empty!";
        public const string REGISTER_MM_CONFIRM_PASSCODE_EMPTY_ERROR = "ဒုတိယအကြိမ် အတည်ပြု နံပါတ်သည် ဗလာ ဖြစ်ခွင့် မရှိပါ!";
        public const string REGISTER_CN_PASS_CONFIRCODE_ERROR = "密码与确认密码应相同";
        public const string REGISTER_EN_PASS_CONFIRCODE_ERROR = "Passcode and confirm passcode should be same!";
        public const string REGISTER_MM_PASS_CONFIRCODE_ERROR = "လျှို့ဝှက်နံပါတ် နှင့် ဒုတိယအကြိမ် အတည်ပြု နံပါတ်သည် ကွဲလွဲ နေပါသည်!";

        /// <summary>
        /// Title of the saved-password list screen.
        /// </summary>
        public const string SAFEPASSWORD_CN_TITLE = "保存密码";
        public const string SAFEPASSWORD_EN_TITLE = "Safe Password";
        public const string SAFEPASSWORD_MM_TITLE = "သိမ်းစည်းမှုများ";

        /// <summary>
        /// Field labels for the add/edit password form. Each value already ends in " : ", so a
        /// caller can show it directly before a field or a value without adding its own separator.
        /// </summary>
        public const string ADDSAFEPASSWORD_CN_NAME = "标题 : ";
        public const string ADDSAFEPASSWORD_EN_NAME = "Title : ";
        public const string ADDSAFEPASSWORD_MM_NAME = "အမည် : ";
        public const string ADDSAFEPASSWORD_CN_DESC = "项目 : ";
        public const string ADDSAFEPASSWORD_EN_DESC = "Desc : ";
        public const string ADDSAFEPASSWORD_MM_DESC = "ဖော်ပြချက် : ";
        public const string ADDSAFEPASSWORD_CN_USER_NAME = "用户名称 : ";
        public const string ADDSAFEPASSWORD_EN_USER_NAME = "User Name : ";
        public const string ADDSAFEPASSWORD_MM_USER_NAME = "အသုံးပြုသူ အမည် : ";
        public const string ADDSAFEPASSWORD_CN_PASSWORD = "密码 : ";
        public const string ADDSAFEPASSWORD_EN_PASSWORD = "Password : ";
        public const string ADDSAFEPASSWORD_MM_PASSWORD = "စကားဝှက် : ";
        public const string ADDSAFEPASSWORD_CN_CATEGORY = "类别 : ";
        public const string ADDSAFEPASSWORD_EN_CATEGORY = "Category : ";
        public const string ADDSAFEPASSWORD_MM_CATEGORY = "အမျိုးအစား : ";
        /// <summary>
        /// Label for the date a stored password was last changed. Only the label text lives here;
        /// how the date is formatted is left to the caller.
        /// </summary>
        public const string ADDSAFEPASSWORD_CN_LAST_RESET_DATE = "密码更改日期 : ";
        public const string ADDSAFEPASSWORD_EN_LAST_RESET_DATE = "Last Password Reset Date : ";
        public const string ADDSAFEPASSWORD_MM_LAST_RESET_DATE = "နောက်ဆုံး ပြင်ခဲ့သော နေ့ : ";
        public const string ADDSAFEPASSWORD_CN_NOTE = "记录 : ";
        public const string ADDSAFEPASSWORD_EN_NOTE = "NOTE : ";
        public const string ADDSAFEPASSWORD_MM_NOTE = "မှတ်စု : ";
        /// <summary>
        /// Captions for creating an entry and for creating a new category from the same form.
        /// </summary>
        public const string ADDSAFEPASSWORD_CN_ADDNEW = "添加新";
        public const string ADDSAFEPASSWORD_EN_ADDNEW = "Add New";
        public const string ADDSAFEPASSWORD_MM_ADDNEW = "အသစ်ထည့်မယ်";
        public const string ADDSAFEPASSWORD_CN_NEW_CATEGORY = "新类别";
        public const string ADDSAFEPASSWORD_EN_NEW_CATEGORY = "New Category";
        public const string ADDSAFEPASSWORD_MM_NEW_CATEGORY = "အမျိုးအစားသစ်";
        /// <summary>
        /// Title for the dialog shown when saving a password entry fails. The same title covers
        /// both adding and updating, and the two empty-field messages that follow are its bodies.
        /// </summary>
        public const string ADDSAFEPASSWORD_CN_ADD_FAIL_TITLE = "添加/更新密码失败";
        public const string ADDSAFEPASSWORD_EN_ADD_FAIL_TITLE = "Add/Update Password Fail";
        public const string ADDSAFEPASSWORD_MM_ADD_FAIL_TITLE = "ထည့်သွင်းခြင်း(သို့)ပြင်ဆင်ခြင်း မအောင်မြင်ပါ";
        public const string ADDSAFEPASSWORD_CN_ADD_CATEGORY_EMPTY = "类别不能为空";
        public const string ADDSAFEPASSWORD_EN_ADD_CATEGORY_EMPTY = "Category cannot be empty";
        public const string ADDSAFEPASSWORD_MM_ADD_CATEGORY_EMPTY = "အမျိုးအစား တစ်ခု(သို့)တစ်ခုကိုရွေးချယ်ပေးပါ";
        public const string ADDSAFEPASSWORD_CN_ADD_NAME_EMPTY = "标题不能为空";
        public const string ADDSAFEPASSWORD_EN_ADD_NAME_EMPTY = "Title should not be empty";
        public const string ADDSAFEPASSWORD_MM_ADD_NAME_EMPTY = "စာရင်းသွင်းရန် အမည် ထည့်သွင်းပေးပါ";

        /// <summary>
        /// Title of the category screen.
        /// </summary>
        public const string CATEGORY_CN_TITLE = "类别";
        public const string CATEGORY_EN_TITLE = "Category";
        public const string CATEGORY_MM_TITLE = "အမျိုးအစား";

        /// <summary>
        /// Settings screen text: the section headings for theme, language and app information,
        /// followed by the labels of the fields listed under app information.
        /// </summary>
        public const string SETTING_CN_TITLE = "设置";
        public const string SETTING_EN_TITLE = "Setting";
        public const string SETTING_MM_TITLE = "ချိန်ညှိရန်";
        public const string SETTING_CN_THEME = "设计主题";
        public const string SETTING_EN_THEME = "Theme";
        public const string SETTING_MM_THEME = "ဒီဇိုင်းပုံစံ";
        public const string SETTING_CN_LANGUAGE_TITLE = "多语言选择";
        public const string SETTING_EN_LANGUAGE_TITLE = "Language";
        public const string SETTING_MM_LANGUAGE_TITLE = "ဘာသာစကား";
        public const string SETTING_CN_APP_INFO = "系统信息";
        public const string SETTING_EN_APP_INFO = "App Info";
        public const string SETTING_MM_APP_INFO = "ဆော့ဝဲ အချက်အလက်များ";
        public const string SETTING_CN_APP_NAME = "系统名";
        public const string SETTING_EN_APP_NAME = "App Name";
        public const string SETTING_MM_APP_NAME = "ဆော့ဝဲ အမည်";
        public const string SETTING_CN_APP_VERSION = "版本";
        public const string SETTING_EN_APP_VERSION = "Version";
        public const string SETTING_MM_APP_VERSION = "ထုတ်လုပ်သည့် အမှတ်စဉ်";
        public const string SETTING_CN_APP_CONTACT_US = "联系我们";
        public const string SETTING_EN_APP_CONTACT_US = "Contact US";
        public const string SETTING_MM_APP_CONTACT_US = "ဆက်သွယ်ရန်";
        public const string SETTING_CN_APP_EMAIL = "电子邮件";
        public const string SETTING_EN_APP_EMAIL = "Email";
        public const string SETTING_MM_APP_EMAIL = "အီးမေးလ်";
        /// <summary>
        /// Same values as the REGISTER language names above, with each name in its own language.
        /// Keeping them as separate constants lets the settings screen and the register screen
        /// change independently.
        /// </summary>
        public const string SETTING_CN_LANGUAGE = "中文";
        public const string SETTING_EN_LANGUAGE = "ENGLISH";
        public const string SETTING_MM_LANGUAGE = "မြန်မာ";
        /// <summary>
        /// Display names for the three selectable themes. Only the labels are defined here; which
        /// visual style each name maps to is left to the caller.
        /// </summary>
        public const string SETTING_CN_THEME_DESIGN_PINK = "粉红色";
        public const string SETTING_EN_THEME_DESIGN_PINK = "PINK";
        public const string SETTING_MM_THEME_DESIGN_PINK = "ပန်းရောင် စတိုင်";
        public const string SETTING_CN_THEME_DESIGN_WHITE = "白色";
        public const string SETTING_EN_THEME_DESIGN_WHITE = "White";
        public const string SETTING_MM_THEME_DESIGN_WHITE = "အဖြူရောင် စတိုင်";
        public const string SETTING_CN_THEME_DESIGN_OLD = "老式";
        public const string SETTING_EN_THEME_DESIGN_OLD = "OLD";
        public const string SETTING_MM_THEME_DESIGN_OLD = "ရှေး စတိုင်";
        /// <summary>
        /// Captions for the backup and restore actions on the settings screen, again with one
        /// variant per language.
        /// </summary>
        public const string SETTING_CN_BACKUP = "备份";
        public const string SETTING_EN_BACKUP = "Backup";
        public const string SETTING_MM_BACKUP = "ချိန်ညှိရန်";
        public const string SETTING_CN_RESTORE = "恢复原式";
        public const string SETTING_EN_RESTORE = "Restore";
        public const string SETTING_MM_RESTORE = "ချိန်ညှိရန်";
    }
}
