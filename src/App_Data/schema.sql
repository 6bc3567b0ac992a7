CREATE TABLE Users (UserID TEXT, FirstName TEXT, LastName TEXT, EmailAddress TEXT, Class INT, DonationCount INT, Donation DECIMAL);
CREATE TABLE Rulesets (ID INT, UserID TEXT, Date DATETIME, CountryID TEXT, RegionID INT, GWType TEXT, City TEXT, StateProv TEXT, NPA TEXT, NXX INT,
  CaribDialing INT, SimpleRules INT, CustomRule TEXT, EnglishRules INT, Extensions INT, SevenDigitRules INT, SIPTrunk INT, BlockPrem INT,
  CallPark INT, CallParkStart INT, CallParkEnd INT, ExtAccessNum TEXT, CarrierCode TEXT, IntlCarrierCode TEXT, BlockCallIDCode TEXT, BlockCallIDRepl TEXT, Email TEXT);
CREATE TABLE DialRules (CountryID TEXT, CountryCode TEXT, CountryName TEXT, PrefixRequired INT, DropList TEXT, National TEXT, AllCalls TEXT, ISOLangCode TEXT, ShowInCountryList INT);
CREATE TABLE Languages (ID TEXT);
CREATE TABLE AreaCodes (ID INT, CountryID TEXT, AreaCode TEXT, Region TEXT);
CREATE TABLE NANPA_Prefix (Prefix TEXT, City TEXT, StateProv TEXT);
CREATE TABLE PremiumNumbers (CountryID TEXT, PremStart TEXT, PremEnd TEXT);
CREATE TABLE Extensions (RuleSetID INT, Name TEXT, DID TEXT, SingleNum INT, BaseNum TEXT, ExtStart INT, ExtEnd INT, ExtDigits INT, LyncOnly INT);
