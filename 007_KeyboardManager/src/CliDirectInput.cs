/*
 * Translates text key and control names into single-byte codes through two private static lookups.
 * Each lookup takes a name and a pointer to one writable byte. The keyboard lookup maps names such
 * as "ESCAPE" or "F1" to the matching DIKeyCodes member narrowed to a byte. The joystick lookup
 * maps axis-direction, rotation-direction and button names to fixed numbers 10 through 53. Both
 * walk an if/else chain of case-sensitive ordinal comparisons, write the byte only on a match, and
 * report the match as a bool marshalled as one byte.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace KeyboardManager {

   /// <summary>
   /// Sealed, with a constructor callable only from inside the class, so it serves purely as a
   /// holder for static lookups. It has no fields, so the two methods share no state and neither
   /// depends on the other having been called first.
   /// </summary>
   public sealed class CliDirectInput {
      // private constructor to prevent instatiation from managed code
      //
      private CliDirectInput() {
      }

      /// <summary>
      /// Keyboard lookup: compares code against each supported name in turn and, on the first equal
      /// one, stores that key's DIKeyCodes value as a byte through value and returns true. The two
      /// suppressions silence code-analysis rules CA1505 and CA1502, which flag the size and branch
      /// count of this chain. SuppressMessageAttribute is conditional on CODE_ANALYSIS, which is
      /// why that symbol is defined at the top of the file. The U1 return marshalling makes the
      /// bool cross to native code as a single byte rather than the default four-byte form.
      /// </summary>
      [SuppressMessageAttribute("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
      [SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
      [return: MarshalAs(UnmanagedType.U1)]
      private static unsafe bool DirectInputKeyboardNameToValue( string code, byte* value )
      {
         // Left unassigned here on purpose; every branch below assigns it exactly once, so the
         // definite-assignment check rejects any new branch that forgets to set it, and the method
         // keeps a single return at the end.
         bool status;

         // string.Equals(string) compares ordinally and case-sensitively with no trimming, so
         // "ESCAPE" matches but "Escape", "escape" or " ESCAPE" fall through to false. Because the
         // call is made on code itself, a null code throws NullReferenceException here before
         // anything is written; an empty string simply matches nothing.
         if(code.Equals("ESCAPE"))
         {
            *value = (byte)DIKeyCodes.DIK_ESCAPE;
            // Every matched branch has the same two steps: write the byte first, then set status
            // to true, so a true result always means value now holds that key's code.
            status = true;
         }
         else if(code.Equals("1"))
         {
            *value = (byte)DIKeyCodes.DIK_1;
            // Digit keys are matched by their single-character text, so "1" writes (byte)DIK_1 and
            // returns true, while "01" or "1 " return false; keypad digits are separate names such
            // as "NUMPAD1" further down.
            status = true;
         }
         else if(code.Equals("2"))
         {
            *value = (byte)DIKeyCodes.DIK_2;
            status = true;
         }
         else if(code.Equals("3"))
         {
            *value = (byte)DIKeyCodes.DIK_3;
            status = true;
         }
         else if(code.Equals("4"))
         {
            *value = (byte)DIKeyCodes.DIK_4;
            status = true;
         }
         else if(code.Equals("5"))
         {
            *value = (byte)DIKeyCodes.DIK_5;
            status = true;
         }
         else if(code.Equals("6"))
         {
            *value = (byte)DIKeyCodes.DIK_6;
            status = true;
         }
         else if(code.Equals("7"))
         {
            *value = (byte)DIKeyCodes.DIK_7;
            status = true;
         }
         else if(code.Equals("8"))
         {
            *value = (byte)DIKeyCodes.DIK_8;
            status = true;
         }
         else if(code.Equals("9"))
         {
            *value = (byte)DIKeyCodes.DIK_9;
            status = true;
         }
         else if(code.Equals("0"))
         {
            *value = (byte)DIKeyCodes.DIK_0;
            // Zero is tested after 9, following the top row rather than numeric order; each name
            // appears once in the chain, so order changes only how many comparisons a lookup
            // costs, never which byte is written.
            status = true;
         }
         else if(code.Equals("MINUS"))
         {
            *value = (byte)DIKeyCodes.DIK_MINUS;
            // Punctuation keys are named by words, not symbols: "MINUS" and "EQUALS" match,
            // whereas "-" or "=" return false with value unwritten.
            status = true;
         }
         else if(code.Equals("EQUALS"))
         {
            *value = (byte)DIKeyCodes.DIK_EQUALS;
            status = true;
         }
         else if(code.Equals("BACK"))
         {
            *value = (byte)DIKeyCodes.DIK_BACK;
            status = true;
         }
         else if(code.Equals("TAB"))
         {
            *value = (byte)DIKeyCodes.DIK_TAB;
            status = true;
         }
         else if(code.Equals("Q"))
         {
            *value = (byte)DIKeyCodes.DIK_Q;
            // Letters are single upper-case characters; "Q" writes (byte)DIK_Q, while "q" falls
            // through every comparison to the final else and returns false.
            status = true;
         }
         else if(code.Equals("W"))
         {
            *value = (byte)DIKeyCodes.DIK_W;
            status = true;
         }
         else if(code.Equals("E"))
         {
            *value = (byte)DIKeyCodes.DIK_E;
            status = true;
         }
         else if(code.Equals("R"))
         {
            *value = (byte)DIKeyCodes.DIK_R;
            status = true;
         }
         else if(code.Equals("T"))
         {
            *value = (byte)DIKeyCodes.DIK_T;
            status = true;
         }
         else if(code.Equals("Y"))
         {
            *value = (byte)DIKeyCodes.DIK_Y;
            status = true;
         }
         else if(code.Equals("U"))
         {
            *value = (byte)DIKeyCodes.DIK_U;
            status = true;
         }
         else if(code.Equals("I"))
         {
            *value = (byte)DIKeyCodes.DIK_I;
            status = true;
         }
         else if(code.Equals("O"))
         {
            *value = (byte)DIKeyCodes.DIK_O;
            status = true;
         }
         else if(code.Equals("P"))
         {
            *value = (byte)DIKeyCodes.DIK_P;
            status = true;
         }
         else if(code.Equals("LBRACKET"))
         {
            *value = (byte)DIKeyCodes.DIK_LBRACKET;
            status = true;
         }
         else if(code.Equals("RBRACKET"))
         {
            *value = (byte)DIKeyCodes.DIK_RBRACKET;
            status = true;
         }
         else if(code.Equals("RETURN"))
         {
            *value = (byte)DIKeyCodes.DIK_RETURN;
            status = true;
         }
         else if(code.Equals("LCONTROL"))
         {
            *value = (byte)DIKeyCodes.DIK_LCONTROL;
            // Left and right modifiers have separate names (LCONTROL and RCONTROL, LSHIFT and
            // RSHIFT, LMENU and RMENU); there is no side-less name such as "CONTROL" or "SHIFT",
            // so those strings return false.
            status = true;
         }
         else if(code.Equals("A"))
         {
            *value = (byte)DIKeyCodes.DIK_A;
            status = true;
         }
         else if(code.Equals("S"))
         {
            *value = (byte)DIKeyCodes.DIK_S;
            status = true;
         }
         else if(code.Equals("D"))
         {
            *value = (byte)DIKeyCodes.DIK_D;
            status = true;
         }
         else if(code.Equals("F"))
         {
            *value = (byte)DIKeyCodes.DIK_F;
            status = true;
         }
         else if(code.Equals("G"))
         {
            *value = (byte)DIKeyCodes.DIK_G;
            status = true;
         }
         else if(code.Equals("H"))
         {
            *value = (byte)DIKeyCodes.DIK_H;
            status = true;
         }
         else if(code.Equals("J"))
         {
            *value = (byte)DIKeyCodes.DIK_J;
            status = true;
         }
         else if(code.Equals("K"))
         {
            *value = (byte)DIKeyCodes.DIK_K;
            status = true;
         }
         else if(code.Equals("L"))
         {
            *value = (byte)DIKeyCodes.DIK_L;
            status = true;
         }
         else if(code.Equals("SEMICOLON"))
         {
            *value = (byte)DIKeyCodes.DIK_SEMICOLON;
            status = true;
         }
         else if(code.Equals("APOSTROPHE"))
         {
            *value = (byte)DIKeyCodes.DIK_APOSTROPHE;
            status = true;
         }
         else if(code.Equals("GRAVE"))
         {
            *value = (byte)DIKeyCodes.DIK_GRAVE;
            status = true;
         }
         else if(code.Equals("LSHIFT"))
         {
            *value = (byte)DIKeyCodes.DIK_LSHIFT;
            status = true;
         }
         else if(code.Equals("BACKSLASH"))
         {
            *value = (byte)DIKeyCodes.DIK_BACKSLASH;
            status = true;
         }
         else if(code.Equals("Z"))
         {
            *value = (byte)DIKeyCodes.DIK_Z;
            status = true;
         }
         else if(code.Equals("X"))
         {
            *value = (byte)DIKeyCodes.DIK_X;
            status = true;
         }
         else if(code.Equals("C"))
         {
            *value = (byte)DIKeyCodes.DIK_C;
            status = true;
         }
         else if(code.Equals("V"))
         {
            *value = (byte)DIKeyCodes.DIK_V;
            status = true;
         }
         else if(code.Equals("B"))
         {
            *value = (byte)DIKeyCodes.DIK_B;
            status = true;
         }
         else if(code.Equals("N"))
         {
            *value = (byte)DIKeyCodes.DIK_N;
            status = true;
         }
         else if(code.Equals("M"))
         {
            *value = (byte)DIKeyCodes.DIK_M;
            status = true;
         }
         else if(code.Equals("COMMA"))
         {
            *value = (byte)DIKeyCodes.DIK_COMMA;
            status = true;
         }
         else if(code.Equals("PERIOD"))
         {
            *value = (byte)DIKeyCodes.DIK_PERIOD;
            status = true;
         }
         else if(code.Equals("SLASH"))
         {
            *value = (byte)DIKeyCodes.DIK_SLASH;
            status = true;
         }
         else if(code.Equals("RSHIFT"))
         {
            *value = (byte)DIKeyCodes.DIK_RSHIFT;
            status = true;
         }
         else if(code.Equals("MULTIPLY"))
         {
            *value = (byte)DIKeyCodes.DIK_MULTIPLY;
            status = true;
         }
         else if(code.Equals("LMENU"))
         {
            *value = (byte)DIKeyCodes.DIK_LMENU;
            status = true;
         }
         else if(code.Equals("SPACE"))
         {
            *value = (byte)DIKeyCodes.DIK_SPACE;
            // SPACE is the word name for this key; a string holding a literal space character does
            // not match.
            status = true;
         }
         else if(code.Equals("CAPITAL"))
         {
            *value = (byte)DIKeyCodes.DIK_CAPITAL;
            status = true;
         }
         else if(code.Equals("F1"))
         {
            *value = (byte)DIKeyCodes.DIK_F1;
            // Function keys accepted are F1 through F15 only; F11 to F15 sit later in the chain,
            // after the keypad names, and "F16" or higher returns false.
            status = true;
         }
         else if(code.Equals("F2"))
         {
            *value = (byte)DIKeyCodes.DIK_F2;
            status = true;
         }
         else if(code.Equals("F3"))
         {
            *value = (byte)DIKeyCodes.DIK_F3;
            status = true;
         }
         else if(code.Equals("F4"))
         {
            *value = (byte)DIKeyCodes.DIK_F4;
            status = true;
         }
         else if(code.Equals("F5"))
         {
            *value = (byte)DIKeyCodes.DIK_F5;
            status = true;
         }
         else if(code.Equals("F6"))
         {
            *value = (byte)DIKeyCodes.DIK_F6;
            status = true;
         }
         else if(code.Equals("F7"))
         {
            *value = (byte)DIKeyCodes.DIK_F7;
            status = true;
         }
         else if(code.Equals("F8"))
         {
            *value = (byte)DIKeyCodes.DIK_F8;
            status = true;
         }
         else if(code.Equals("F9"))
         {
            *value = (byte)DIKeyCodes.DIK_F9;
            status = true;
         }
         else if(code.Equals("F10"))
         {
            *value = (byte)DIKeyCodes.DIK_F10;
            status = true;
         }
         else if(code.Equals("NUMLOCK"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMLOCK;
            status = true;
         }
         else if(code.Equals("SCROLL"))
         {
            *value = (byte)DIKeyCodes.DIK_SCROLL;
            status = true;
         }
         else if(code.Equals("NUMPAD7"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD7;
            // Keypad digits use NUMPAD-prefixed names, while keypad operators use plain words:
            // MULTIPLY, SUBTRACT, ADD, DECIMAL and DIVIDE, alongside NUMPADEQUALS, NUMPADENTER and
            // NUMPADCOMMA.
            status = true;
         }
         else if(code.Equals("NUMPAD8"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD8;
            status = true;
         }
         else if(code.Equals("NUMPAD9"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD9;
            status = true;
         }
         else if(code.Equals("SUBTRACT"))
         {
            *value = (byte)DIKeyCodes.DIK_SUBTRACT;
            status = true;
         }
         else if(code.Equals("NUMPAD4"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD4;
            status = true;
         }
         else if(code.Equals("NUMPAD5"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD5;
            status = true;
         }
         else if(code.Equals("NUMPAD6"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD6;
            status = true;
         }
         else if(code.Equals("ADD"))
         {
            *value = (byte)DIKeyCodes.DIK_ADD;
            status = true;
         }
         else if(code.Equals("NUMPAD1"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD1;
            status = true;
         }
         else if(code.Equals("NUMPAD2"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD2;
            status = true;
         }
         else if(code.Equals("NUMPAD3"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD3;
            status = true;
         }
         else if(code.Equals("NUMPAD0"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPAD0;
            status = true;
         }
         else if(code.Equals("DECIMAL"))
         {
            *value = (byte)DIKeyCodes.DIK_DECIMAL;
            status = true;
         }
         else if(code.Equals("OEM_102"))
         {
            *value = (byte)DIKeyCodes.DIK_OEM_102;
            // Names containing underscores or digits, such as "OEM_102", "ABNT_C1" and "ABNT_C2",
            // must be supplied exactly as written, underscore included.
            status = true;
         }
         else if(code.Equals("F11"))
         {
            *value = (byte)DIKeyCodes.DIK_F11;
            status = true;
         }
         else if(code.Equals("F12"))
         {
            *value = (byte)DIKeyCodes.DIK_F12;
            status = true;
         }
         else if(code.Equals("F13"))
         {
            *value = (byte)DIKeyCodes.DIK_F13;
            status = true;
         }
         else if(code.Equals("F14"))
         {
            *value = (byte)DIKeyCodes.DIK_F14;
            status = true;
         }
         else if(code.Equals("F15"))
         {
            *value = (byte)DIKeyCodes.DIK_F15;
            status = true;
         }
         else if(code.Equals("KANA"))
         {
            *value = (byte)DIKeyCodes.DIK_KANA;
            status = true;
         }
         else if(code.Equals("ABNT_C1"))
         {
            *value = (byte)DIKeyCodes.DIK_ABNT_C1;
            status = true;
         }
         else if(code.Equals("CONVERT"))
         {
            *value = (byte)DIKeyCodes.DIK_CONVERT;
            status = true;
         }
         else if(code.Equals("NOCONVERT"))
         {
            *value = (byte)DIKeyCodes.DIK_NOCONVERT;
            status = true;
         }
         else if(code.Equals("YEN"))
         {
            *value = (byte)DIKeyCodes.DIK_YEN;
            status = true;
         }
         else if(code.Equals("ABNT_C2"))
         {
            *value = (byte)DIKeyCodes.DIK_ABNT_C2;
            status = true;
         }
         else if(code.Equals("NUMPADEQUALS"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPADEQUALS;
            status = true;
         }
         else if(code.Equals("PREVTRACK"))
         {
            *value = (byte)DIKeyCodes.DIK_PREVTRACK;
            status = true;
         }
         else if(code.Equals("AT"))
         {
            *value = (byte)DIKeyCodes.DIK_AT;
            status = true;
         }
         else if(code.Equals("COLON"))
         {
            *value = (byte)DIKeyCodes.DIK_COLON;
            status = true;
         }
         else if(code.Equals("UNDERLINE"))
         {
            *value = (byte)DIKeyCodes.DIK_UNDERLINE;
            status = true;
         }
         else if(code.Equals("KANJI"))
         {
            *value = (byte)DIKeyCodes.DIK_KANJI;
            status = true;
         }
         else if(code.Equals("STOP"))
         {
            *value = (byte)DIKeyCodes.DIK_STOP;
            status = true;
         }
         else if(code.Equals("AX"))
         {
            *value = (byte)DIKeyCodes.DIK_AX;
            status = true;
         }
         else if(code.Equals("UNLABELED"))
         {
            *value = (byte)DIKeyCodes.DIK_UNLABELED;
            status = true;
         }
         else if(code.Equals("NEXTTRACK"))
         {
            *value = (byte)DIKeyCodes.DIK_NEXTTRACK;
            status = true;
         }
         else if(code.Equals("NUMPADENTER"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPADENTER;
            status = true;
         }
         else if(code.Equals("RCONTROL"))
         {
            *value = (byte)DIKeyCodes.DIK_RCONTROL;
            status = true;
         }
         else if(code.Equals("MUTE"))
         {
            *value = (byte)DIKeyCodes.DIK_MUTE;
            status = true;
         }
         else if(code.Equals("CALCULATOR"))
         {
            *value = (byte)DIKeyCodes.DIK_CALCULATOR;
            // Media and browser names such as MUTE, PLAYPAUSE, VOLUMEUP, WEBHOME and MAIL are
            // ordinary entries in the chain with no special handling.
            status = true;
         }
         else if(code.Equals("PLAYPAUSE"))
         {
            *value = (byte)DIKeyCodes.DIK_PLAYPAUSE;
            status = true;
         }
         else if(code.Equals("MEDIASTOP"))
         {
            *value = (byte)DIKeyCodes.DIK_MEDIASTOP;
            status = true;
         }
         else if(code.Equals("VOLUMEDOWN"))
         {
            *value = (byte)DIKeyCodes.DIK_VOLUMEDOWN;
            status = true;
         }
         else if(code.Equals("VOLUMEUP"))
         {
            *value = (byte)DIKeyCodes.DIK_VOLUMEUP;
            status = true;
         }
         else if(code.Equals("WEBHOME"))
         {
            *value = (byte)DIKeyCodes.DIK_WEBHOME;
            status = true;
         }
         else if(code.Equals("NUMPADCOMMA"))
         {
            *value = (byte)DIKeyCodes.DIK_NUMPADCOMMA;
            status = true;
         }
         else if(code.Equals("DIVIDE"))
         {
            *value = (byte)DIKeyCodes.DIK_DIVIDE;
            status = true;
         }
         else if(code.Equals("SYSRQ"))
         {
            *value = (byte)DIKeyCodes.DIK_SYSRQ;
            status = true;
         }
         else if(code.Equals("RMENU"))
         {
            *value = (byte)DIKeyCodes.DIK_RMENU;
            status = true;
         }
         else if(code.Equals("PAUSE"))
         {
            *value = (byte)DIKeyCodes.DIK_PAUSE;
            status = true;
         }
         else if(code.Equals("HOME"))
         {
            *value = (byte)DIKeyCodes.DIK_HOME;
            // Navigation keys use the names HOME, END, PRIOR, NEXT, UP, DOWN, LEFT, RIGHT, INSERT
            // and DELETE; other spellings such as "PAGEUP" are not recognised.
            status = true;
         }
         else if(code.Equals("UP"))
         {
            *value = (byte)DIKeyCodes.DIK_UP;
            status = true;
         }
         else if(code.Equals("PRIOR"))
         {
            *value = (byte)DIKeyCodes.DIK_PRIOR;
            status = true;
         }
         else if(code.Equals("LEFT"))
         {
            *value = (byte)DIKeyCodes.DIK_LEFT;
            status = true;
         }
         else if(code.Equals("RIGHT"))
         {
            *value = (byte)DIKeyCodes.DIK_RIGHT;
            status = true;
         }
         else if(code.Equals("END"))
         {
            *value = (byte)DIKeyCodes.DIK_END;
            status = true;
         }
         else if(code.Equals("DOWN"))
         {
            *value = (byte)DIKeyCodes.DIK_DOWN;
            status = true;
         }
         else if(code.Equals("NEXT"))
         {
            *value = (byte)DIKeyCodes.DIK_NEXT;
            status = true;
         }
         else if(code.Equals("INSERT"))
         {
            *value = (byte)DIKeyCodes.DIK_INSERT;
            status = true;
         }
         else if(code.Equals("DELETE"))
         {
            *value = (byte)DIKeyCodes.DIK_DELETE;
            status = true;
         }
         else if(code.Equals("LWIN"))
         {
            *value = (byte)DIKeyCodes.DIK_LWIN;
            status = true;
         }
         else if(code.Equals("RWIN"))
         {
            *value = (byte)DIKeyCodes.DIK_RWIN;
            status = true;
         }
         else if(code.Equals("APPS"))
         {
            *value = (byte)DIKeyCodes.DIK_APPS;
            status = true;
         }
         else if(code.Equals("POWER"))
         {
            *value = (byte)DIKeyCodes.DIK_POWER;
            // POWER, SLEEP and WAKE are plain entries too; the lookup only produces a byte and
            // performs no action of its own for any key.
            status = true;
         }
         else if(code.Equals("SLEEP"))
         {
            *value = (byte)DIKeyCodes.DIK_SLEEP;
            status = true;
         }
         else if(code.Equals("WAKE"))
         {
            *value = (byte)DIKeyCodes.DIK_WAKE;
            status = true;
         }
         else if(code.Equals("WEBSEARCH"))
         {
            *value = (byte)DIKeyCodes.DIK_WEBSEARCH;
            status = true;
         }
         else if(code.Equals("WEBFAVORITES"))
         {
            *value = (byte)DIKeyCodes.DIK_WEBFAVORITES;
            status = true;
         }
         else if(code.Equals("WEBREFRESH"))
         {
            *value = (byte)DIKeyCodes.DIK_WEBREFRESH;
            status = true;
         }
         else if(code.Equals("WEBSTOP"))
         {
            *value = (byte)DIKeyCodes.DIK_WEBSTOP;
            status = true;
         }
         else if(code.Equals("WEBFORWARD"))
         {
            *value = (byte)DIKeyCodes.DIK_WEBFORWARD;
            status = true;
         }
         else if(code.Equals("WEBBACK"))
         {
            *value = (byte)DIKeyCodes.DIK_WEBBACK;
            status = true;
         }
         else if(code.Equals("MYCOMPUTER"))
         {
            *value = (byte)DIKeyCodes.DIK_MYCOMPUTER;
            status = true;
         }
         else if(code.Equals("MAIL"))
         {
            *value = (byte)DIKeyCodes.DIK_MAIL;
            status = true;
         }
         else if(code.Equals("MEDIASELECT"))
         {
            *value = (byte)DIKeyCodes.DIK_MEDIASELECT;
            // MEDIASELECT is the last keyboard name tested, so an unknown name costs one
            // comparison per entry in the chain before reaching the else.
            status = true;
         }
         else
         {
            // Reached only when code matched none of the names above. value is left exactly as the
            // caller set it, so a caller must check the returned false before reading the byte
            // rather than expect it to be reset.
            status = false;
         }

         // Single exit point: status is true only on the branches that also wrote value.
         return status;
      }

      /// <summary>
      /// Joystick lookup: same shape as the keyboard lookup, but the bytes are literal numbers
      /// rather than DIKeyCodes values. Accepted names are XAXIS, YAXIS, ZAXIS, XROT, YROT and
      /// ZROT, each with a _NEG or _POS suffix, plus BUTTON1 through BUTTON32. Together they give
      /// the contiguous range 10 to 53, so values 0 to 9 and anything above 53 are never produced.
      /// The same suppressions and single-byte bool marshalling apply.
      /// </summary>
      [SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
      [SuppressMessageAttribute("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
      [return: MarshalAs(UnmanagedType.U1)]
      private static unsafe bool DirectInputJoystickNameToValue( string code, byte* value )
      {
         // Assigned once per branch, as in the keyboard lookup, so a missing assignment in a new
         // branch fails to compile.
         bool status;

         // Axis names come in _NEG/_POS pairs numbered consecutively, negative first: XAXIS_NEG
         // writes 10 and XAXIS_POS 11, then YAXIS 12/13 and ZAXIS 14/15, so each _NEG value is
         // even and each _POS value odd. Comparison is ordinal and case-sensitive, and a null code
         // throws here.
         if(code.Equals("XAXIS_NEG"))
         {
            *value = 10;
            status = true;
         }
         else if(code.Equals("XAXIS_POS"))
         {
            *value = 11;
            status = true;
         }
         else if(code.Equals("YAXIS_NEG"))
         {
            *value = 12;
            status = true;
         }
         else if(code.Equals("YAXIS_POS"))
         {
            *value = 13;
            status = true;
         }
         else if(code.Equals("ZAXIS_NEG"))
         {
            *value = 14;
            status = true;
         }
         else if(code.Equals("ZAXIS_POS"))
         {
            *value = 15;
            status = true;
         }
         else if(code.Equals("XROT_NEG"))
         {
            *value = 16;
            // Rotation pairs continue the sequence: XROT 16/17, YROT 18/19, ZROT 20/21, so 21 is
            // the last value before the buttons.
            status = true;
         }
         else if(code.Equals("XROT_POS"))
         {
            *value = 17;
            status = true;
         }
         else if(code.Equals("YROT_NEG"))
         {
            *value = 18;
            status = true;
         }
         else if(code.Equals("YROT_POS"))
         {
            *value = 19;
            status = true;
         }
         else if(code.Equals("ZROT_NEG"))
         {
            *value = 20;
            status = true;
         }
         else if(code.Equals("ZROT_POS"))
         {
            *value = 21;
            status = true;
         }
         else if(code.Equals("BUTTON1"))
         {
            *value = 22;
            // Buttons follow straight after the rotations: BUTTONn writes n + 21, so BUTTON1
            // writes 22, BUTTON10 writes 31 and BUTTON32 writes 53. Only plain decimal numbers 1
            // to 32 without leading zeros match; "BUTTON0", "BUTTON01" and "BUTTON33" fall to the
            // else branch.
            status = true;
         }
         else if(code.Equals("BUTTON2"))
         {
            *value = 23;
            status = true;
         }
         else if(code.Equals("BUTTON3"))
         {
            *value = 24;
            status = true;
         }
         else if(code.Equals("BUTTON4"))
         {
            *value = 25;
            status = true;
         }
         else if(code.Equals("BUTTON5"))
         {
            *value = 26;
            status = true;
         }
         else if(code.Equals("BUTTON6"))
         {
            *value = 27;
            status = true;
         }
         else if(code.Equals("BUTTON7"))
         {
            *value = 28;
            status = true;
         }
         else if(code.Equals("BUTTON8"))
         {
            *value = 29;
            status = true;
         }
         else if(code.Equals("BUTTON9"))
         {
            *value = 30;
            status = true;
         }
         else if(code.Equals("BUTTON10"))
         {
            *value = 31;
            status = true;
         }
         else if(code.Equals("BUTTON11"))
         {
            *value = 32;
            status = true;
         }
         else if(code.Equals("BUTTON12"))
         {
            *value = 33;
            status = true;
         }
         else if(code.Equals("BUTTON13"))
         {
            *value = 34;
            status = true;
         }
         else if(code.Equals("BUTTON14"))
         {
            *value = 35;
            status = true;
         }
         else if(code.Equals("BUTTON15"))
         {
            *value = 36;
            status = true;
         }
         else if(code.Equals("BUTTON16"))
         {
            *value = 37;
            status = true;
         }
         else if(code.Equals("BUTTON17"))
         {
            *value = 38;
            status = true;
         }
         else if(code.Equals("BUTTON18"))
         {
            *value = 39;
            status = true;
         }
         else if(code.Equals("BUTTON19"))
         {
            *value = 40;
            status = true;
         }
         else if(code.Equals("BUTTON20"))
         {
            *value = 41;
            status = true;
         }
         else if(code.Equals("BUTTON21"))
         {
            *value = 42;
            status = true;
         }
         else if(code.Equals("BUTTON22"))
         {
            *value = 43;
            status = true;
         }
         else if(code.Equals("BUTTON23"))
         {
            *value = 44;
            status = true;
         }
         else if(code.Equals("BUTTON24"))
         {
            *value = 45;
            status = true;
         }
         else if(code.Equals("BUTTON25"))
         {
            *value = 46;
            status = true;
         }
         else if(code.Equals("BUTTON26"))
         {
            *value = 47;
            status = true;
         }
         else if(code.Equals("BUTTON27"))
         {
            *value = 48;
            status = true;
         }
         else if(code.Equals("BUTTON28"))
         {
            *value = 49;
            status = true;
         }
         else if(code.Equals("BUTTON29"))
         {
            *value = 50;
            status = true;
         }
         else if(code.Equals("BUTTON30"))
         {
            *value = 51;
            status = true;
         }
         else if(code.Equals("BUTTON31"))
         {
            *value = 52;
            status = true;
         }
         else if(code.Equals("BUTTON32"))
         {
            *value = 53;
            // BUTTON32 is the highest button name, and its 53 is the largest value this lookup
            // writes.
            status = true;
         }
         else
         {
            // No axis, rotation or button name matched; value is not written and false is
            // returned, so callers must not read the byte on this path.
            status = false;
         }

         // The one-byte bool result is the only signal of whether value was filled.
         return status;
      }
   }
}
