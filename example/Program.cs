/*
 * Builds a new person, edits and checks it, then fetches one by name and prints their new, dirty
 * and valid flags.
 */
#:project ../src/BusinessLibrary.csproj
using BusinessLibrary;

var factory = new PersonEdit.Factory();
var made = factory.CreatePersonEdit();
made.Name = "Ann";
made.Status = "Active";
made.CheckRules();
Console.WriteLine($"Made {made.Name} ({made.Status}): new {made.IsNew}, dirty {made.IsDirty}, valid {made.IsValid}");
var got = await factory.GetPersonEditAsync("Bob");
Console.WriteLine($"Got {got.Name}: new {got.IsNew}, dirty {got.IsDirty}");
