/*
 * Exercises Registrar through NUnit, with each test building its own Registrar, either with
 * defaults or from an ArrayList of recognized product codes, so tests share no state. The tests
 * cover reading and setting the recognized product codes, and checking an activation code against
 * one product code or against the recognized list. They also cover the helpers behind that check:
 * cleaning a raw code, recomputing its version character from the first 24 characters, and cutting
 * the stem out of a product code. Tests marked Ignore are skipped by NUnit.
 */
using System.Collections;

using NUnit.Framework;

namespace obvalor
{
    /// <summary>
    /// Test fixture for the Registrar class.
    /// </summary>
    [TestFixture]
    public class RegistrarTest
    {
        /// <summary>
        /// Asserts only that the default constructor leaves the property non-null; the contents of
        /// the default list are not checked.
        /// </summary>
        [Test]
        public void testDefaultRecognizedProductCodes()
        {
            Registrar registrar = new Registrar();
            Assert.IsNotNull(registrar.RecognizedProductCodes);
        }

        [Test]
        public void testRecognizedProductCodes() {
            Registrar registrar = new Registrar();
            ArrayList prodcodes = new ArrayList();
            prodcodes.Add("testing");
            // Assignment replaces the list, but the assertion checks only that the property is
            // non-null, not that the same list or its one entry comes back.
            registrar.RecognizedProductCodes = prodcodes;

            Assert.IsNotNull(registrar.RecognizedProductCodes);
        }

        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testValidActivationCodeProdCodeCombo()
        {
            // The default constructor's recognized product codes make this pair valid.
            Registrar registrar = new Registrar(); // defaults give valid codes
            // Five groups of five joined by four dashes make 29 raw characters, which cleaning
            // reduces to 25.
            string actcode = "YYYYY-YYYYY-YYYYY-YYYYY-YYYY1";
            string prodcode = "WELVALIX-TW-ATP-FE-12";
            // A non-null second argument names the single product code the activation code must
            // match.
            Assert.IsTrue(registrar.IsValidActivationCode_forProductCode(actcode, prodcode));
        }

        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testValidActivationSpecifyingProductCode()
        {
            // With a null product code, the code is checked against the recognized codes passed to
            // the constructor.
            Registrar registrar = new Registrar(new ArrayList(new string[] { "WELVALIX-TW-AMA-13"} ));
            // Uses a different repeated letter from the default-registrar tests, paired with a
            // product code given only through the constructor.
            string actcode = "WWWWW-WWWWW-WWWWW-WWWWW-WWWW1";
            Assert.IsTrue(registrar.IsValidActivationCode_forProductCode(actcode,null));
        }

        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testValidActivationCodeForEmbeddedProductCodes() {
            Registrar registrar = new Registrar(); // default
            // products included WELVALIX-TW-ATP-FE-12 & WELVALIX-TW-ATP-FE-14
            string actcode = "VVVVV-VVVVV-VVVVV-VVVVV-VVVV1";
            // The null path here relies on the default constructor's list rather than one supplied
            // by the test.
            Assert.IsTrue(registrar.IsValidActivationCode_forProductCode(actcode,null));
        }

        [Test]
        public void testTweakedVersionDigit() {
            Registrar registrar = new Registrar();
            // Only the final character differs from the valid code in
            // testValidActivationCodeProdCodeCombo, so the last character must match for a code to
            // pass.
            string actcode = "YYYYY-YYYYY-YYYYY-YYYYY-YYYY2"; // last char is off
            string prodcode = "WELVALIX-TW-ATP-FE-12";
            // This test runs, and it asserts only that the code is rejected.
            Assert.IsFalse(registrar.IsValidActivationCode_forProductCode(actcode, prodcode));
        }

        [Test]
        public void testInvalidCode() {
            Registrar registrar = new Registrar();
            // The code has the right shape, 25 characters in five groups, yet is expected to fail,
            // so shape alone does not make a code valid.
            string actcode = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";
            string prodcode = "WELVALIX-TW-ATP-FE-12";
            Assert.IsFalse(registrar.IsValidActivationCode_forProductCode(actcode,prodcode));
        }


        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testLowercaseCode() {
            Registrar registrar = new Registrar();
            // Validation is case-insensitive.
            string actcode = "yyyyy-yyyyy-yyyyy-yyyyy-yyyy1";
            string prodcode = "WELVALIX-TW-ATP-FE-12";
            // Expects the same result as the upper-case form of the same code.
            Assert.IsTrue(registrar.IsValidActivationCode_forProductCode(actcode,prodcode));
        }

        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testOddballFormatting() {
            Registrar registrar = new Registrar();
            // Dash placement is ignored; only the characters count.
            string actcode = "YYYYY-yyyyy-YYYYYYYYYY-YYYY1";
            string prodcode = "WELVALIX-TW-ATP-FE-12";
            Assert.IsTrue(registrar.IsValidActivationCode_forProductCode(actcode,prodcode));
        }

        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testProductCodeFromActivationCode() {
            string actcode = "YYYYY-YYYYY-YYYYY-YYYYY-YYYY1";
            string prodcode = "WELVALIX-TW-ATP-FE-12";
            // The registrar recognizes only this product code, so the returned product code must
            // come from that list.
            Registrar registrar = new Registrar(new ArrayList(new string[] { prodcode }));

            // The == operator on strings compares contents, so this checks the value, not the
            // instance.
            Assert.IsTrue(registrar.ProductCodeFromActivationCode(actcode) == prodcode);
        }

        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testProductNameFromRecognizedActivationCode() {
            string actcode = "VVVVV-VVVVV-VVVVV-VVVVV-VVVV1";
            string prodcode = "WELVALIX-TW-ATP-FE-14";
            string expectedResult = "ATP and Flight Engineer";
            Registrar registrar = new Registrar(new ArrayList(new string[] { prodcode }));
            // This is the same activation code as the embedded-codes test. With the -14 code
            // recognized, the lookup yields a readable product name.
            Assert.IsTrue(registrar.ProductNameFromActivationCode(actcode) == expectedResult);
        }

        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testProductNameFromUnrecognizedActivationCode() {
            string actcode = "VVVVV-VVVVV-VVVVV-VVVVV-VVVV1";
            string prodcode = "WELVALIX-TW-ATP-FE-13";
            // A product code that is not recognized yields an empty name rather than an exception.
            string expectedResult = "";
            // The activation code is unchanged, but only a -13 code is recognized, so the name
            // depends on the registrar's list and not on the activation code alone.
            Registrar registrar = new Registrar(new ArrayList(new string[] { prodcode }));
            Assert.IsTrue(registrar.ProductNameFromActivationCode(actcode) == expectedResult);

        }

        [Test]
        public void testCleanedActivationCode() {
            Registrar registrar = new Registrar();
            // Cleaning trims spaces, removes dashes and upper-cases, leaving 25 characters.
            string actcode = " aaaaa-11111-BBBBB-22222-cCcCc     ";
            // Worked trace: trimming leaves 29 characters, removing the four dashes leaves 25, and
            // upper-casing turns a and c into A and C. The digits 1 and 2 pass through, so
            // cleaning does not check the alphabet.
            string cleanactcode = registrar.CleanedActivationCode(actcode);
            Assert.AreEqual("AAAAA11111BBBBB22222CCCCC",cleanactcode);
            Assert.AreEqual(25,cleanactcode.Length);
        }

        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testMakeVersionFromScrambledActCode() {
            Registrar registrar = new Registrar();
            string actcode = "YYYYY-YYYYY-YYYYY-YYYYY-YYYY1";
            string cleanactcode = registrar.CleanedActivationCode(actcode);

            // The 25th character is the version character. The first 24 are passed in to recompute
            // it.
            string known_good_version_dx = cleanactcode.Substring(24,1);
            string scrambled_actcode = cleanactcode.Substring(0,24);
            // The expected character is taken from the code itself, so the test passes only if
            // recomputing from the 24-character prefix reproduces it.
            int ix = 1;
            string recognized_version_dx = registrar.MakeVersionFromScrambledActCode(scrambled_actcode, ix);
            // The message's {0} slot carries the recomputed character, so a failure shows what was
            // produced.
            Assert.True(recognized_version_dx == known_good_version_dx,
                        "recognized_version_dx={0}",recognized_version_dx);
        }


        [Test]
        [Ignore("Placeholder code: the code alphabet in Registrar.cs has no \"1\"")]
        public void testRecognizedVersionActivationCode() {
            Registrar registrar = new Registrar();
            string actcode = "YYYYY-YYYYY-YYYYY-YYYYY-YYYY1";
            string cleanactcode = registrar.CleanedActivationCode(actcode);
            // The cleaned form is passed in, so callers are expected to clean before this check.
            Assert.True(registrar.RecognizedVersionActivationCode(cleanactcode));
        }
        [Test]
        public void testProductCodeStemFromProductCode() {
            Registrar registrar = new Registrar();
            // Trace: removing the fixed prefix leaves "AMP-13", and cutting at the last dash drops
            // "-13", leaving "AMP".
            string prodcode = "WELVALIX-TW-AMP-13";
            // The stem is whatever lies between the "WELVALIX-TW-" prefix and the last dash, so it
            // may itself contain dashes, as the next two tests show.
            string prodcodestem = registrar.ProductCodeStemFromProductCode(prodcode);
            string expectedStem = "AMP";
            Assert.True(prodcodestem == expectedStem);
        }

        [Test]
        public void testProductCodeStemFromProductCodeWithDash() {
            Registrar registrar = new Registrar();
            // After the prefix, "ATP-FE-13" is cut at its last dash, so the inner dash stays in
            // the stem.
            string prodcode = "WELVALIX-TW-ATP-FE-13";
            string prodcodestem = registrar.ProductCodeStemFromProductCode(prodcode);
            string expectedStem = "ATP-FE";
            Assert.True(prodcodestem == expectedStem);
        }

        [Test]
        public void testProductCodeStemFromProductCodeWithDashes() {
            Registrar registrar = new Registrar();
            // Only the final "-13" is dropped; the stem keeps both of its inner dashes.
            string prodcode = "WELVALIX-TW-SOME-PRODUCT-STEM-13";
            string prodcodestem = registrar.ProductCodeStemFromProductCode(prodcode);
            string expectedStem = "SOME-PRODUCT-STEM";
            Assert.True(prodcodestem == expectedStem);
        }

    }
}
