using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;


namespace obvalor
{
	
	/// <summary>
	/// Checks 25-character activation codes offline against a list of product codes, with no
	/// network call. A code is accepted when its last four hash digits match a hash built from one
	/// product code and the code's first twenty digits.
	/// </summary>
	public class Registrar
	{

		/// <summary>
		/// Every lookup and validation loop walks this list in order. Where more than one entry
		/// matches, the later entry wins in ProductCodeFromActivationCode.
		/// </summary>
		private ArrayList recognizedProductCodes;

		public ArrayList RecognizedProductCodes
		{
			get { return recognizedProductCodes; }
			set { recognizedProductCodes = value; }
		}
		
		
		/// <summary>
		/// A 32-symbol digit alphabet: a character's index here is its digit value, so each
		/// character carries 5 bits. Reordering it changes every hash and makes existing codes
		/// invalid.
		/// </summary>
		private static string Reg_DxXlate = "ZN6EA2FGMLK5CHRYSPV4T9DX3JBU8Q7W";	

		/// <summary>
		/// Slot i (1..24) gives the position that the (i-1)th scrambled character moves to. Slot 0
		/// maps to the placeholder and is never read by the loop. The values must stay a
		/// permutation of 0..24.
		/// </summary>
		private static int [] scram_array = {0,  14,  6,  3, 24, 
											13, 19, 11,  2, 12, 
											 4, 10, 16, 23, 21, 	
											 7, 15,  9, 20,  1, 
											22,  8, 17,  5, 18};

		private static int scram_array_length = scram_array.Length;

		/// <summary>
		/// A code passes only if its 25th character is the check letter for one of these versions.
		/// </summary>
		private static int [] recognized_versions = {1};

		// Public methods
		public Registrar()
		{
			// Setting the property replaces the whole list; the shared default is built fresh on
			// every call.
			recognizedProductCodes = defaultRecognizedProductCodes();
		}

		public  Registrar(ArrayList recognizedProductCodes)
		{
			this.recognizedProductCodes = recognizedProductCodes;
				
		}

		/// <summary>
		/// Builds a new list on each call, so callers may change it without affecting other
		/// Registrar instances.
		/// </summary>
		public static ArrayList defaultRecognizedProductCodes()
		{
			ArrayList recognizedProductCodes = new ArrayList
				{  
					"WELVALIX-TW-AMA-21",   
					"WELVALIX-TW-AMG-21",   
					"WELVALIX-TW-AMP-21",   
					"WELVALIX-TW-AMT-21",   
					"WELVALIX-TW-ATP-FE-21",   
					"WELVALIX-TW-CFI-21",   
					"WELVALIX-TW-C-21",   
					"WELVALIX-TW-I-21",   
					"WELVALIX-TW-IA-21",   
					"WELVALIX-TW-MIL-21",   
					"WELVALIX-TW-PI-21",   
					"WELVALIX-TW-PIC-21",   
					"WELVALIX-TW-PICA-21",   
					"WELVALIX-TW-PVT-21",   
					"WELVALIX-TW-UAS-21",	
					"WELVALIX-TW-AMA-22",   
					"WELVALIX-TW-AMG-22",   
					"WELVALIX-TW-AMP-22",   
					"WELVALIX-TW-AMT-22",   
					"WELVALIX-TW-ATP-FE-22",   
					"WELVALIX-TW-CFI-22",   
					"WELVALIX-TW-C-22",   
					"WELVALIX-TW-I-22",   
					"WELVALIX-TW-IA-22",   
					"WELVALIX-TW-MIL-22",   
					"WELVALIX-TW-PI-22",   
					"WELVALIX-TW-PIC-22",   
					"WELVALIX-TW-PICA-22",   
					"WELVALIX-TW-PVT-22",   
					"WELVALIX-TW-UAS-22",
					"WELVALIX-PW-AMA",  
					"WELVALIX-PW-AMG",
					"WELVALIX-PW-AMP",
					"WELVALIX-PW-AMT",
					"WELVALIX-PW-ATP",
					"WELVALIX-PW-CFI",
					"WELVALIX-PW-C",   
					"WELVALIX-PW-I",   
					"WELVALIX-PW-IA",   
					"WELVALIX-PW-MIL",   
					"WELVALIX-PW-PI",   
					"WELVALIX-PW-PIC",   
					"WELVALIX-PW-PICA",   
					"WELVALIX-PW-PVT",   
					"WELVALIX-PW-UAS"   
				};

			return recognizedProductCodes;
		}

		

		/*
		 * This method will return true if an activation
		 * code is valid for any of the recognized products
		 */
		public bool ActivationCodeIsValid(string activationCode)
		{
			// A null product code makes the validator try every recognized product code.
			return IsValidActivationCode_forProductCode(activationCode, null);
		}

		/*
		 * This method will return a product name (e.g. "AMEL ME Remedial Course")
		 * for a given activation code. Returns an empty string if no product is found.
		 *
		 * There are special cases for the SPORT and ATP product stems
		 * which are to be returned as "Private Pilot VFR Trainer" and "ATP Flight Engineer"
		 * respectively. Those two are special cases because they're encrypted with the
		 * PVT (Private Pilot VFR Trainer) and the ATPFE (ATP Flight Engineer) product codes,
		 * respectively, but their product names are highly unintuitive from the product stems
		 * given to them (SPORT and ATP).
		 */
		public string ProductNameFromActivationCode(string activationCode)
		{
			string productName = "";

			// Null means the code did not validate against any recognized product.
			string productCodeForActivationCode = ProductCodeFromActivationCode(activationCode);

			if(productCodeForActivationCode == null)
				return productName;

			string productCodeStem = ProductCodeStemFromProductCode(productCodeForActivationCode);

			ProductFactory pf = new ProductFactory();

			foreach(IObvalorProduct obvalorProduct in pf.ProductMap().Values)
			{
				// There is no break here, so if several products share a stem the last one in map
				// order wins.
				if(obvalorProduct.ProductCodeStem == productCodeStem)
					productName = obvalorProduct.ProductName;
			}

			// See header remarks about SPORT and ATP
			if(productCodeStem == "SPORT") // Private Pilot Trainer
				productName = ProductFactory.CreateProduct(ProductFactory.ProductType.PVT).ProductName;
			if(productCodeStem == "ATP") // ATP Flight Engineer 
				productName = ProductFactory.CreateProduct(ProductFactory.ProductType.ATPFE).ProductName;

			return productName;
		}


		/* 
		 * This method returns the string of a product code
		 * which is the null string if no product code
		 * generates a valid registration code
		 */
		public string ProductCodeFromActivationCode(string activationCode)
		{
			// Stays null unless a product code validates, so null is what callers see for "no
			// match".
			string productCodeMatchingActivationCode = null;

			// Clean the activation code
			string cleanedActivationCode = CleanedActivationCode(activationCode);

			// Reject the activation code if it's not 25 chars & return null
			if(cleanedActivationCode.Length != 25) 
				return null;
			
			// Reject the activation code if has unrecognized version & return null
			if(!RecognizedVersionActivationCode(cleanedActivationCode))
				return null;
		
			// iterate through all product codes in the recognizedProductCodes and 
			// keep the last product code that works with activationCode
			foreach(string productCode in RecognizedProductCodes)
			{
				// This repeats the cleaning and length/version checks for each product code; the
				// checks above only allow an early null.
				if(IsValidActivationCode_forProductCode(activationCode, productCode))
					productCodeMatchingActivationCode = productCode;
			}

			// If none of the product codes we found works with activationCode,
			// resturn productCodeMatchingActivationCode, which is null
			return productCodeMatchingActivationCode;
		}

		/// <summary>
		/// Uppercases the code and strips every non-word character, so "abcde-fghij" and
		/// "ABCDEFGHIJ" are treated the same. A null input throws.
		/// </summary>
		public string CleanedActivationCode(string activationCode)
		{
			return Regex.Replace(activationCode.ToUpper(), @"\W+", "");
		}


		/* Validity check for activation codes.
		 * Two main functions are:
		 *    1) throw out codes that aren't the right length (25)
		 *    2) throw out codes that don't work with the tampering-detection hash
		 */
		public bool IsValidActivationCode_forProductCode(string activationCode, string productCode)
		{
			// Step 1: clean the activation code
			string cleanedActivationCode = CleanedActivationCode(activationCode);

			// Step 2: Reject activation codes that aren't 25 chars
			if(cleanedActivationCode.Length != 25)
				return false;	

			// Step 3: Reject codes that have an unrecognized version
			if(!RecognizedVersionActivationCode(cleanedActivationCode))
				return false;

			// Unscramble the code and replace the cleaned version
			string unscrambledActCode = UnscrambledActivationCode(cleanedActivationCode);

			// Strip off the hash from the end
			string existingHash = unscrambledActCode.Substring(20,4);
			// The hash slice runs from 20 to 23 in the unscrambled 24-character string; the 25th
			// scrambled character is the version letter and is never unscrambled.
			bool codeWorksWithHash = false;

			/*
			   * If we initialized this method with a productCode, then see if the activation code works
			   * (without going through every single product code) -- and return true or false based
			   * on whether the code is valid. If we didn't initialize the method with a product code,
			   * then we end up in the else clause (which basically repeats the following
			   * code but with every single product code in our list). See below.
			   */
			if(productCode != null) 
			{
				// First, generate the producing hash for the activation code with the product code
				string producingHash = RegHashWithProductCode_unscrambledActCode_version(productCode, unscrambledActCode, 1);

				// See if the producing hash matches the stripped off hash from the activation code
				// If so, return true, indicating that the activation code works with the productCode supplied
				if(existingHash == producingHash)
				{
					// With an explicit product code only that code is tried; membership in
					// RecognizedProductCodes is not checked.
					codeWorksWithHash = true;
				}
			}
			/*
			   * If the method wasn't initialized with a productCode, then go to this
			   * else clause and look through all the recognized product codes exactly as we did above.
			   * If one of the producing hashes matches the stripped off hash from the
			   * activation code, then return true.
			   */
			else
			{
				// Stops at the first product code whose hash matches; which code matched is not
				// reported.
				foreach(string productCodeToTry in RecognizedProductCodes)
				{
					string producingHash = RegHashWithProductCode_unscrambledActCode_version(productCodeToTry, unscrambledActCode, 1);

					if(existingHash == producingHash)
					{
						codeWorksWithHash = true;
						break;
					}
				}
			}

			// Hash version 1 is fixed in both branches whatever the code's version letter says.
			return codeWorksWithHash;
		}
	
			
		
		/// <summary>
		/// Expects at least 24 characters. Only the first 24 are placed, so the version letter in
		/// position 24 is dropped.
		/// </summary>
		public string UnscrambledActivationCode(string scrambledActCode)
		{
			// The leading "X" fills target slot 0, which scram_array[0] points at, so indexes
			// 1..24 line up with scram_array. The "+" characters are overwritten because the array
			// is a permutation.
			StringBuilder origOrder = new StringBuilder("X++++++++++++++++++++++++");
			origOrder.EnsureCapacity(25);
			
			for (int i = 1; i < scram_array_length; i++) 
			{
				int newIndex = scram_array[i];
				origOrder[newIndex] = scrambledActCode[i-1];
			}
	
			// Removes the placeholder, leaving exactly 24 unscrambled characters.
			origOrder.Remove(0,1);
			return origOrder.ToString();
		}

		/// <summary>
		/// Folds the product code into accum, then mixes in four 5-digit groups from the
		/// unscrambled code. The result is four base-32 digits. The version argument is not used by
		/// the math.
		/// </summary>
		public string RegHashWithProductCode_unscrambledActCode_version(String productCode, String unscrambledActCode, int version)
		{

			int accum = 1;
			int temp = 0;
			foreach(char pChar in productCode)
			{
    			string pCharString = pChar.ToString();
    			// Alphabet characters count by their digit value (0..31). The listed symbols count
    			// as 33..44, and any other character counts as 32, so no two classes collide.
    			if (Reg_DxXlate.IndexOf(pCharString) != -1)
    			{
    	    		temp = Reg_Dx2Int(pCharString);
    			}
    			else
    			{
    				string goofyCommonSymbols = "01OI-.&#:+()";
    				if(goofyCommonSymbols.IndexOf(pCharString) != -1)
    				{
    					temp = goofyCommonSymbols.IndexOf(pCharString) + 1 + 32;
    				}
    				else
    				{
    					temp = 32;		
    				}
    			}
    			// accum stays below 1,000,000, and temp is at most 44, so accum * temp + 157 stays
    			// under about 44 million and cannot overflow int.
    			accum = (accum * temp + 157) % 1000000;
			}
		
			// Each 5-digit group is at most 32^5 - 1 = 33,554,431. The moduli keep each product
			// below about 3.5 million, so the sum fits in int.
			int t1 = Reg_Dx2Int(unscrambledActCode.Substring(0,5)) + 31;
			int t2 = Reg_Dx2Int(unscrambledActCode.Substring(5,5)) + 63;
			int t3 = Reg_Dx2Int(unscrambledActCode.Substring(10,5)) + 101;
			int t4 = Reg_Dx2Int(unscrambledActCode.Substring(15,5)) + 139;
			int regHash = (accum + (t1 % 1066) * (t2 % 1492) + (t3 % 1776) * (t4 % 1947)) % 1000000;
			// 32^4 = 1,048,576 is greater than 999,999, so four digits hold any regHash with no
			// loss.
			return Reg_Int2Dx(regHash,4);

		}


		/// <summary>
		/// Reads the string as a big-endian base-32 number: "ZN" gives 0*32 + 1 = 1. Six digits
		/// (32^6 - 1 = 1,073,741,823) is the most that fits in int.
		/// </summary>
		public int Reg_Dx2Int(string Dx)
		{
			int ndigits = Dx.Length;
		
			int value = 0;
			int multiplier = 1;
		
			for (int i = ndigits-1; i >= 0; i--)
			{
				string pDxSubstr = Dx[i].ToString();
				int pos = Reg_DxXlate.IndexOf(pDxSubstr);
				if(pos == -1)
					pos = 31;	// handle anomalous chars that match Windows XP registration
				value = value + multiplier * pos;
				multiplier = multiplier * 32;
			}
			return value;
		}
		
		/// <summary>
		/// Writes the low numdigits base-32 digits, most significant first, and silently drops any
		/// higher digits: Reg_Int2Dx(33, 1) gives the digit for 1. A negative x makes the index
		/// negative, and Substring throws.
		/// </summary>
		public string Reg_Int2Dx(int x, int numdigits)
		{
			string str = "";
			for (int i = numdigits; i > 0; i--)
			{
				int pos = x % 32;
				x = (x - pos) / 32;
				string pChar = Reg_DxXlate.Substring(pos,1);
				str = pChar + str;
			}
			return str;
		}
 

		

		/// <summary>
		/// Each field is one base-32 digit. Month (1..12) and day (1..31) always fit. The year
		/// offset wraps after 2031 because of % 32, and years before 2000 are negative and throw.
		/// </summary>
		public string DxDateWithDate(DateTime date)
		{
			int year = date.Year;
			int month = date.Month;
			int day = date.Day;
			
			string encDate = Reg_Int2Dx(year - 2000,1);
			string encMonth = Reg_Int2Dx(month,1);
			string encDay = Reg_Int2Dx(day,1);
			
			return string.Format("{0}{1}{2}",encDate,encMonth,encDay);
		}
			/*
		   * Get the actual number itself from a full activation code
		   */
		public string SerialNumberFromActCode(string activationCode)
		{
			// No length or version check is done here, so a code shorter than 24 characters throws
			// inside the unscrambling.
			string cleanedActivationCode = CleanedActivationCode(activationCode);

			// Unscramble the code
			string unscrambledActCode = UnscrambledActivationCode(cleanedActivationCode);

			// Return the number encoded in the first 6 digits
			return Convert.ToString(Reg_Dx2Int(unscrambledActCode.Substring(0,6)));	
		}

		/*
		   * Versions are an attempt to allow us to change the algorithm and yet have people 
		   * still use the product. The version letter is computed from the scrambled code.
		   */
		public string MakeVersionFromScrambledActCode(string scrambled_actcode, int version)
		{
			// Sums the base-32 value of each even-indexed character pair. A 24-character code
			// gives 12 pairs, each worth 0..1023.
			int checkSum = 0;
			for(int i = 0; i < scrambled_actcode.Length; i++)
			{
				if(i%2 == 0)
				{
    				string pPair = scrambled_actcode.Substring(i,2);
    				checkSum += Reg_Dx2Int(pPair);
            	}
			}
			
			// Picks the letter that makes (checkSum + letter) ≡ version (mod 32). For example, a
			// sum of 40 with version 1 gives (32 - 8 + 1) % 32 = 25.
			checkSum = (32 - (checkSum % 32) + version) % 32;
			return Reg_Int2Dx(checkSum,1);
		}

		/*
		   * Checks to see if version of the activation code is a "recognized version"
		   * from the static recognized_version list.
		   */
		public bool RecognizedVersionActivationCode(string activationCode)
		{
			bool recognizedVersion = false;    

		    // The caller must pass the cleaned code of at least 25 characters; shorter input
		    // throws in Substring.
		    string scrambled_letter = activationCode.Substring(24,1);
		    string scrambled_actcode = activationCode.Substring(0,24);

		    foreach(int rc_version in recognized_versions)
		    {
		    	if(MakeVersionFromScrambledActCode(scrambled_actcode, rc_version) == scrambled_letter)
		        {
		    		recognizedVersion = true;
		        }
		    }
	
	    	return recognizedVersion;
		}
			
		/* Takes WELVALIX-PW-ABH-FE-MSP-09 and gets the stem "ABH-FE-MSP" */
		public string ProductCodeStemFromProductCode(string productCode)
		{
			// Example: "WELVALIX-TW-AMA-21" becomes "AMA-21", then "AMA". The regex removes every
			// "-dd" group, not only a trailing one.
			string stemCodeWithVersion = productCode.Replace("WELVALIX-PW-", "").Replace("WELVALIX-TW-", "");
			string versionRegexPattern = @"-\d\d";
			return Regex.Replace(stemCodeWithVersion, versionRegexPattern, "");
		}
	}
}
